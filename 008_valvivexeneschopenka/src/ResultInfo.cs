/*
 * Read-only pairing of a name with an IInterubleResult, both fixed at construction.
 */
namespace valvivex.eneschopenka
{
    public class ResultInfo
    {
        public readonly string Name;
        public readonly IInterubleResult Result;

        public ResultInfo(string name, IInterubleResult result)
        {
            Name = name;
            Result = result;
        }
    }
}
