// Stand-in for the VisualEffects WinForms animation library: the effect contract that an animation
// drives.
using System.Windows.Forms;

namespace VisualEffects.Animations.Effects
{
    public enum EffectInteractions
    {
        BOUNDS
    }

    public interface IEffect
    {
        EffectInteractions Interaction { get; }

        int GetCurrentValue(Control control);
        int GetMinimumValue(Control control);
        int GetMaximumValue(Control control);
        void SetValue(Control control, int originalValue, int valueToReach, int newValue);
    }
}

namespace VisualEffects.Easing
{
    /// <summary>Gives the value at a time, from a beginning value, a change and a duration.</summary>
    public delegate double EasingDelegate(double time, double begin, double change, double duration);

    public static class EasingFunctions
    {
        public static double CircEaseIn(double time, double begin, double change, double duration)
        {
            time /= duration;
            return -change * (System.Math.Sqrt(1 - time * time) - 1) + begin;
        }
    }
}
