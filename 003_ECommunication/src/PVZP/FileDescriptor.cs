/*
 * Pairs a file name with its byte content.
 */
namespace ECommunication.PVZP
{
  class FileDescriptor
  {
    public string Name { get; set; }
    public byte[] Content { get; set; }
  }
}
