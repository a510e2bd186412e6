/*
 * Two option configurations: NonPayer and Payer.
 */
namespace QuameVio.ServerService
{
    public enum ABOptionConfigEnum
    {
        NonPayer,
        Payer,
    }
}
