/*
 * Exposes a read-only integer lookup for each column key of type T.
 */
namespace ECommunicationSQLitePersistor
{
    public interface IColumnsMap<T>
    {
        int this[T col]
        {
            get;
        }
    }

}
