/*
 * Item value kinds: Character = 0, Numeric = 1, Date = 2.
 */
namespace ECommunication.HIFileObjects
{
    enum HIItemTypeEnum
    {
        Character,
        Numeric,
        Date
    }
}
