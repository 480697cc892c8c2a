/*
 * Public record types numbered implicitly from KDavka_D = 0. IHIPart.Validate takes a nullable
 * value of this enum as previousRecordType. Every number depends on declaration order, so adding a
 * member anywhere but the end renumbers all the members after it.
 */
using VALVIVEX.Tools;

namespace ECommunication.HIFileObjects
{
    public enum HIRecordTypeEnum
    {
        KDavka_D,
        KDavka_A,
        KDavka_Z,
        KDavka_Va,
        KDavka_Vas,
        KDavka_Vh,
        KDavka_Vhs,
        KDavka_Vp,
        KDavka_Ve,
        KDavka_Vt,
        KDavka_Vj,
        KDavka_Vw,
        KDavka_Lz,
        KDavka_Le,
        KDavka_Lw,
        KDavka_Ls,
        KDavka_Lh,
        KDavka_G,
        KDavka_N,
        KDavka_Np,
        KDavka_E,
        KDavka_H80,
        KDavka_I,
        KDavka_P,
        KDavka_B,
        KDavka_M,
        KDavka_Mf,
        KDavka_F,
        KDavka_T,
        KDavka_J,
        KDavka_W,

        /// <summary>
        /// The FDavka group starts at 31, because KDavka_W just above it is 30.
        /// </summary>
        FDavka_F,
        FDavka_V,
        FDavka_Z,
        FDavka_D,
        FDavka_K,
        KDavka_K,
        KDavka_H,
        KDavka_O,
        KDavka_L16,
        KDavka_U16,
        KDavka_S16,
        KDavka_L23,
        KDavka_U23,
        KDavka_S23,
        KDavka_Z21,
        KDavka_S21,
        KDavka_X21,
        KDavka_V21,
        KDavka_R21,
        KDavka_R10,
        KDavka_G21,

        //Preventivky KDavky
        KDavka_K06,
        /// <summary>
        /// KDavka_K06 is 52, so KDavka_I06 is 53 and the final KDavka_J02 is 62.
        /// </summary>
        KDavka_I06,
        KDavka_G06,
        KDavka_N06,
        KDavka_I01,
        KDavka_G01,
        KDavka_N01,
        KDavka_I02,
        KDavka_G02,
        KDavka_N02,
        KDavka_J02
    }
}
