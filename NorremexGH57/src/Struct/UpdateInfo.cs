/*
 * Carries the progress of an update for display. StateText and StatePercent raise PropertyChanged
 * when set, while UpdateState is a plain field with no notification.
 */
using System.ComponentModel;

namespace Norremex.GH57.Struct
{
    public class UpdateInfo : INotifyPropertyChanged
    {
        public bool UpdateState;

        private string stateText;
        public string StateText
        {
            get { return this.stateText; }
            set
            {
                this.stateText = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("StateText"));
                }
            }
        }

        private int statePercent;
        public int StatePercent
        {
            get { return this.statePercent; }
            set
            {
                this.statePercent = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("StatePercent"));
                }
            }
        }
        /// <summary>
        /// Starts with UpdateState true, empty text and 0 percent. The backing fields are set
        /// directly, so no change events fire during construction.
        /// </summary>
        public UpdateInfo()
        {
            this.UpdateState = true;
            this.stateText = "";
            this.statePercent = 0;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        
    }
}
