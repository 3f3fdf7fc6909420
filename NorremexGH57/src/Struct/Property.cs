/*
 * Holds one setup value in raw units, along with its two-byte matrix identifier, range, default
 * and beginner presets. It converts that value to and from a UI scale through zoom and offset.
 * Both setters raise PropertyChanged naming UIValue, so bindings refresh whichever setter is used,
 * and Clear and Beginner reset the value through Value.
 */
using System;
using System.ComponentModel;

namespace Norremex.GH57.Struct
{
    public class Property : INotifyPropertyChanged
    {
        private float value;
        public readonly byte[] matrix;
        public readonly float minValue;
        public readonly float maxValue;
        public readonly float defaultValue;
        public readonly float beginner;
        public readonly float zoom;
        public readonly float offset;

        public Property(byte matrix1, byte matrix2, float minValue, float maxValue, float defaultValue , float beginner, float zoom, float offset)
        {
            this.value = defaultValue;
            this.matrix = new byte[] { matrix1, matrix2 };
            this.minValue = minValue;
            this.maxValue = maxValue;
            this.defaultValue = defaultValue;
            this.beginner = beginner;
            this.zoom = zoom;
            this.offset = offset;
        }
        public Property(byte matrix1, byte matrix2, float minValue, float maxValue, float defaultValue, float zoom, float offset)
        {
            this.value = defaultValue;
            this.matrix = new byte[] { matrix1, matrix2 };
            this.minValue = minValue;
            this.maxValue = maxValue;
            // This constructor takes no beginner preset, so the beginner value is the same as the
            // default.
            this.defaultValue = this.beginner = defaultValue;
            this.zoom = zoom;
            this.offset = offset;
        }

        public float Value
        {
            get
            {
                return this.value;
            }
            set
            {
                this.value = value;

                // Indicate a change in a bound property
                if (PropertyChanged != null) 
                    PropertyChanged(this, new PropertyChangedEventArgs("UIValue"));

            }
        }
        public float UIValue
        {
            get
            {
                // The UI value is (raw - offset) / zoom; for example, raw 1500 with offset 1000
                // and zoom 5 gives 100. A zoom of 0 yields infinity or NaN in float arithmetic.
                return (value - offset) / zoom;
            }
            set
            {
                // This is the inverse of the getter: UI 100 with zoom 5 and offset 1000 stores raw
                // 1500. The stored raw value is not clamped to minValue..maxValue here.
                this.value = value * zoom + offset;

                // Indicate a change in a bound property
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("UIValue"));
            }
        }
        public float UIMaxValue
        {
            get
            {
                // A negative zoom reverses the order, so the raw minimum maps to the UI maximum;
                // for example, zoom -2, offset 0 and range 0..10 give a UI range of -5..0.
                if (zoom >= 0)
                    return (maxValue - offset) / zoom;
                else
                    return (minValue - offset) / zoom;
            }
        }
        public float UIMinValue
        {
            get
            {
                if (zoom >= 0)
                    return (minValue - offset) / zoom;
                else
                    return (maxValue - offset) / zoom;
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        public void Clear()
        {
            this.Value = defaultValue;
        }
        public void Beginner()
        {
            this.Value = this.beginner;
        }
        public bool Equals(Property p)
        {
            // Only the raw Value is compared; range, matrix and scaling are ignored. This overload
            // does not override object.Equals.
            if (p == null)
                return false;
            else
                return this.Value.Equals(p.Value);
        }
    }
}
