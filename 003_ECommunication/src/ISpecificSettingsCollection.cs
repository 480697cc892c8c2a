/*
 * Declares a COM-visible collection of specific settings, looked up by code string and also
 * removable by position or by item.
 */
using System;
using System.Runtime.InteropServices;

namespace ECommunication
{
    [ComVisible(true)]
    [Guid("8A2C5D13-4F7E-4B6A-A0C9-6E1B3D5F7A28")]
    public interface ISpecificSettingsCollection
    {
        int Count { get; }
        ISpecificSettings this[string hicCode] { get; }
        void Add(ISpecificSettings item);
        void Remove(ISpecificSettings value);
        void Clear();
        void RemoveAt(int index);
    }
}
