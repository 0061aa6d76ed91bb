// Stand-in for the VisualEffects WinForms animation library: a WinForms timer steps an effect's
// value from its current value to the value to reach through an easing function.
using System;
using System.Windows.Forms;
using VisualEffects.Animations.Effects;
using VisualEffects.Easing;

namespace VisualEffects
{
    public static class Animator
    {
        private const int StepInterval = 10;

        /// <summary>
        /// After delay ms, moves the effect's value to valueToReach over duration ms, kept within
        /// the effect's minimum and maximum; reverse goes back again, and the whole runs loops times.
        /// </summary>
        public static void Animate(this Control control, IEffect effect, EasingDelegate easing, int valueToReach,
            int duration, int delay, bool reverse = false, int loops = 1)
        {
            var originalValue = effect.GetCurrentValue(control);
            var start = DateTime.Now.AddMilliseconds(delay);
            var backwards = false;
            var loop = 0;
            var timer = new Timer { Interval = StepInterval };
            timer.Tick += (sender, e) =>
            {
                var elapsed = (DateTime.Now - start).TotalMilliseconds;
                if (elapsed < 0)
                    return;

                var from = backwards ? valueToReach : originalValue;
                var to = backwards ? originalValue : valueToReach;
                var value = elapsed >= duration ? to : (int)Math.Round(easing(elapsed, from, to - from, duration));
                value = Math.Max(effect.GetMinimumValue(control), Math.Min(effect.GetMaximumValue(control), value));
                effect.SetValue(control, originalValue, valueToReach, value);
                if (elapsed < duration)
                    return;

                start = DateTime.Now;
                if (reverse && !backwards)
                {
                    backwards = true;
                    return;
                }

                backwards = false;
                if (++loop >= loops)
                    timer.Dispose();
            };
            timer.Start();
        }
    }
}
