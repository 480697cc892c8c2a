/*
 * Holds a progress message fixed at construction and returns it both through Text and from
 * ToString.
 */
#region " Using "

using System;
using System.Data.SqlClient;

#endregion

namespace raldezo
{
    public class Progress : IProgress
    {
        private string text;

        public Progress(string text)
        {
            this.text = text;
        }

        public string Text { get { return text; } }
        public override string ToString()
        {
            return text;
        }
    }
}
