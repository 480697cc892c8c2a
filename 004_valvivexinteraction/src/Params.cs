using System;

namespace valvivex.interaction
{
    /// <summary>
    /// Params
    /// </summary>
    public class Params
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public String Name { get; set; } = "";

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Params"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="o">The object.</param>
        public Params(string name, object o)
        {
            // Name defaults to "" but ends up null if null is passed here.
            Name = name;
            Value = o;
        }
    }
}
