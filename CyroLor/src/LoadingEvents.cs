using System;

namespace CyroLor
{
    /// <summary>
    /// The information when the loading process has changed
    /// </summary>
    public class LoadingProgressChangedEventArgs
    {
        /// <summary>
        /// Progress is a double while Max is an int, and only Progress can change after
        /// construction.
        /// </summary>
        private double _progress;
        private readonly int _max;

        /// <param name="progress">current progress</param>
        /// <param name="max">maximum value</param>
        public LoadingProgressChangedEventArgs(double progress, int max)
        {
            // Nothing ties progress to max, so values above max, negative values or a max of zero
            // are stored as given.
            _progress = progress;
            _max = max;
        }

        /// <summary>
        /// The maximum value
        /// </summary>
        public int Max
        {
            get { return _max; }
        }

        /// <summary>
        /// The current progress
        /// </summary>
        public double Progress
        {
            get { return _progress; }
            set { _progress = value; }
        }
    }

    /// <summary>
    /// The information when the loading has finished
    /// </summary>
    public class LoadingFinishedEventArgs
    {
        /// <summary>
        /// Result and Text are fixed once the object is constructed, and Text may be null.
        /// </summary>
        private LoadingFinishState _result;
        private readonly string _text;

        /// <param name="result">The result</param>
        /// <param name="text">The text</param>
        public LoadingFinishedEventArgs(LoadingFinishState result, string text)
        {
            _text = text;
            _result = result;
        }

        /// <summary>
        /// The result
        /// </summary>
        public LoadingFinishState Result
        {
            get { return _result; }
        }

        /// <summary>
        /// The optional text
        /// </summary>
        public string Text
        {
            get { return _text; }
        }
    }
}
