/*
 * Event arguments that carry a single ID value, stored as object.
 */
namespace DbObjectsPg
{
  using System;


  public class CViewRowChangedEventArgs : EventArgs
  {
    public object ID;

    public CViewRowChangedEventArgs(object ID)
    {
      this.ID = ID;
    }
  }
}
