namespace valvivex.lib
{
    /// <summary>
    /// Model okna nebo ovládacího prvku; okno ho připraví na svém dispečeru, jakmile má DataContext.
    /// </summary>
    public interface IModel
    {
        void Init(System.Windows.Threading.Dispatcher dispatcher);
    }
}
