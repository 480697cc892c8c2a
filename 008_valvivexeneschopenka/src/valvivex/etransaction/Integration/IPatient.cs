namespace valvivex.etransaction.Integration
{
    /// <summary>
    /// Pacient nabízený ke spojení (konflikt při zápisu), s jeho údaji.
    /// </summary>
    public interface IPatient
    {
        IPatientItem P { get; }
    }
}
