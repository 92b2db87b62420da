/*
 * Event data carrying a status text that is fixed at construction and exposed read-only.
 */
namespace CyroLor {
    public class StatusTextChangedEventArgs {
        readonly string text;

        public StatusTextChangedEventArgs( string text ) {
            this.text = text;
        }

        public string Text {
            get { return text; }
        }
    }
}
