/*
 * Declares an enum whose only member, None, has the default value zero.
 */
namespace valvivex.eNeschopenka.UI.Forms
{
    enum IkonyDoGridu
    {
        None
    }
}
