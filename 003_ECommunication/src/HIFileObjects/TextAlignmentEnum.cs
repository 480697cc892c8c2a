/*
 * Text alignment choice: Left = 0 or Right = 1.
 */
namespace ECommunication.HIFileObjects
{
    enum TextAlignmentEnum
    {
        Left,
        Right
    }
}
