/*
 * Holds one radio channel's raw reading and converts it to and from a UI scale with a fixed zoom
 * and offset. It raises change notifications so bound controls refresh. Writing the raw Value
 * notifies both Value and UIValue listeners, while writing UIValue stores the converted raw value.
 */
using System.ComponentModel;
namespace Norremex.GH57.Struct
{
    public class RadioProperty : INotifyPropertyChanged
    {
        private ushort value;
        public ushort Value
        {
            set 
            {
                this.value = value;

                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Value"));
                    this.PropertyChanged(this, new PropertyChangedEventArgs("UIValue"));
                }
            }
            get { return this.value; }
        }


        public readonly ushort defaultValue;
        public readonly ushort minValue;
        public readonly ushort maxValue;
        public readonly ushort zoom;
        public readonly ushort offset;


        public RadioProperty(ushort minValue, ushort maxValue, ushort defaultValue, ushort zoom, ushort offset)
        {
            this.value =defaultValue;
            this.defaultValue = defaultValue;
            this.minValue = minValue;
            this.maxValue = maxValue;
            this.zoom = zoom;
            this.offset = offset;
        }

        public int UIValue
        {
            set
            {
                // Raw = UI * zoom + offset, cast to ushort with no range check. With zoom 2 and
                // offset 1000, UI 50 stores 1100; results outside 0..65535 wrap.
                this.value = (ushort)(value * this.zoom + this.offset);

                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("UIValue"));
                }
            }
            get
            {
                // A raw 0 reads as 0 whatever the offset. Otherwise integer division truncates:
                // with zoom 2 and offset 1000, raw 1100 gives 50 and raw 1001 gives 0. A zoom of 0
                // throws DivideByZeroException.
                if (this.value == 0) return 0;
                return (this.value - this.offset) / this.zoom;
            }
        }

        public int UIMaxValue
        {
            get
            {
                return (((zoom >= 0) ? maxValue : minValue) - this.offset) / this.zoom;
            }
        }

        public int UIMinValue
        {
            get
            {
                return (((zoom >= 0) ? minValue : maxValue) - this.offset) / this.zoom;
            }
        }

        public void Clear()
        {
            this.Value = defaultValue;
        }

        /// <summary>
        /// Compares raw values only; a null argument yields false.
        /// </summary>
        public bool Equals(Property p)
        {
            if (p == null) return false;
            return this.Value == p.Value;
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
