/*
 * File kinds numbered implicitly, from KDavka80 = 0 through UNDEFINED = 18. The numbers follow
 * declaration order, not the digits in the names, so KDavka12 is 10.
 */
namespace ECommunication.HIFileObjects
{
    enum HIFileTypeEnum
    {
        KDavka80,
        KDavka81,
        KDavka90,
        KDavka98,
        KDavka34,
        KDavka36,
        KDavka37,
        KDavka05,
        KDavka06,
        KDavka14,

        KDavka12,
        FDavka,
        KDavka99,
        KDavka13,
        KDavka16,
        KDavka23,
        KDavka21,
        KDavka10,
        UNDEFINED,
  }
}
