namespace UltraTimeLineWithCheckBoxes
{
    /// <summary>
    /// Draft and complete state of an owner on a day.
    /// </summary>
    public class OwnerState
    {
        /// <summary>
        /// This is a class rather than a struct, so the grid handler can change Draft and Complete
        /// in place through the dictionary values.
        /// </summary>
        bool draft;

        public bool Draft
        {
            get { return draft; }
            set { draft = value; }
        }
        bool complete;

        public bool Complete
        {
            get { return complete; }
            set { complete = value; }
        }

        public OwnerState(bool draft, bool complete)
        {
            this.Draft = draft;
            this.Complete = complete;
        }
    }


}
