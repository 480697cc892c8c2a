/*
 * COM-visible implementation of IGridSettings with no members of its own.
 */
using System;
using System.Runtime.InteropServices;

namespace ECommunication.BookOfSubmissions
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class GridSettings : IGridSettings
    {
    }
}
