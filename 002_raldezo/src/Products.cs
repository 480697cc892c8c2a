namespace raldezo
{
    /// <summary>
    ///     Produkt hostitele (AIS)
    /// </summary>
    public enum Products
    {
        PCDOKTOR,
        PCDENT,
        AMICUS,
        DENTIST
    }
}
