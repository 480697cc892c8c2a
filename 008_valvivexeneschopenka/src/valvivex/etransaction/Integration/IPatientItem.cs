/*
 * Exposes one patient's details as ready-made WPF TextBlocks so the AIS and cloud window templates
 * can place each field directly. Only Id and SystemName are plain strings.
 */
using System.Windows.Controls;

namespace valvivex.etransaction.Integration
{
    /// <summary>
    /// Údaje pacienta, jak je ukazují šablony oken (AIS i cloud).
    /// </summary>
    public interface IPatientItem
    {
        TextBlock AddressCity { get; }
        TextBlock AddressDescriptiveNumber { get; }
        TextBlock AddressGuideNumber { get; }
        TextBlock AddressPostCode { get; }
        TextBlock AddressStreet { get; }
        TextBlock BirthDate { get; }
        TextBlock BirthNumber { get; }
        TextBlock ContactEmail { get; }
        TextBlock ContactPhone { get; }
        TextBlock FirstName { get; }
        string Id { get; }
        TextBlock InsuranceCompanyCode { get; }
        TextBlock InsuranceNumber { get; }
        TextBlock LastName { get; }
        string SystemName { get; }
    }
}
