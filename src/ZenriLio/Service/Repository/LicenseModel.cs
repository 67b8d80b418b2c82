/*
 * How a licence counts pages: a fixed volume, a cloud page pack, or pages per month (PPM).
 */
namespace ZenriLio.Service.Repository
{
    public enum LicenseModel
    {
        FixedVolume,
        Cloud,
        PPM,
    }
}
