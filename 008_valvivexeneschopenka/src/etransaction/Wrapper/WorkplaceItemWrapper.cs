using Newtonsoft.Json.Linq;
using System.Windows.Media;

namespace valvivex.eneschopenka.etransaction.Wrapper
{
    /// <summary>
    /// Wraps a workplace JSON object together with a usage flag fixed at construction. The flag
    /// decides the display colour. The JSON supplies the id, name and "prac" text shown in
    /// DisplayName. Equality depends on the id alone, so two wrappers built from different objects,
    /// or with different usage, count as equal when their ids match. This lets list lookups such as
    /// Contains or IndexOf find an item by id.
    /// </summary>
    public class WorkplaceItemWrapper : BaseWrapper
    {
        /// <summary>
        /// Set once in the constructor. It is not read from the JSON, so the same workplace can be
        /// wrapped as Used in one list and Available in another.
        /// </summary>
        private readonly UsageType usage;

        public WorkplaceItemWrapper(JObject data,UsageType usage) : base(data)
        {
            this.usage = usage;
        }

        /// <summary>
        /// Returns the shared static WPF brushes, which are frozen and can be bound from any view.
        /// </summary>
        public Brush Color
        {
            get
            {
                switch (usage)
                {
                    case UsageType.Used:
                        {
                            return Brushes.Gray;
                        }

                    case UsageType.Available:
                        {
                            return Brushes.Black;
                        }
                    // Only reached for enum values outside Used and Available, for example an
                    // integer cast to UsageType.
                    default:
                        {
                            return Brushes.Red;
                        }   
                }
            }
        }

        /// <summary>
        /// Appends the "prac" value only when it has visible text. For example, name "A" with prac
        /// "123" gives "A (Id pracoviště: 123)", while a blank or missing prac gives just "A".
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Prac))
                {
                    return Name;
                }
                else
                {
                    return string.Format("{0} (Id pracoviště: {1})", Name, Prac);
                }
            }
        }

        public string Id
        {
            get
            {
                return data["id"]?.ToString();
            }
        }

        public string Name
        {
            get
            {
                return data["name"]?.ToString();
            }
        }

        public string Prac
        {
            get
            {
                return data["prac"]?.ToString();
            }
        }

        public UsageType Usage
        {
            get
            {
                return usage;
            }
        }

        /// <summary>
        /// Compares Id strings by value. Two items whose "id" keys are both missing have null Ids
        /// and therefore compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is WorkplaceItemWrapper workplace && Id == workplace.Id;
        }

        public enum UsageType
        {
            Used,
            Available
        }
    }
}
