/*
 * Holds a scanner's name and manufacturer; its text form is the manufacturer alone.
 */
namespace Solnetra.ScannerControl.GUI.Models
{
    public class ScannerListItem
    {
        public string Name { get; set; }
        public string Manufacturer { get; set; }

        public override string ToString()
        {
            return Manufacturer;
        }
    }
}
