using System;
using System.Text;

namespace ECommunication.PVZP.IniSections
{
  internal class General
  {
    /// <summary>
    /// Verze formátu
    /// </summary>
    public string verze { get; set; }

    /// <summary>
    /// Saves this instance to string builder.
    /// </summary>
    /// <param name="sb">The sb.</param>
    /// <exception cref="System.ArgumentNullException">sb</exception>
    public void Save(StringBuilder sb)
    {
      if (sb == null)
      {
        throw new ArgumentNullException("sb");
      }
      // A blank line is inserted only when the builder does not already end with a line break, so
      // sections are not glued to the previous line.
      if (sb.Length > 0 && sb[sb.Length - 1] != '\n')
      {
        sb.AppendLine();
      }
      sb.AppendLine("[General]");
      // The value is quoted but not escaped, so a quote inside verze ends up unbalanced in the
      // output. A null verze writes verze="".
      sb.AppendFormat("verze=\"{0}\"", verze).AppendLine();
    }
  }
}
