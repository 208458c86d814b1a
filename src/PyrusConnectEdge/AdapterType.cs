/*
 * Adapter kinds named by the "adapter" connection-string key, matched by name regardless of case.
 */
namespace com.mireto.pyrusconnect.edge
{
    public enum AdapterType
    {
        Mock,
        EmisWeb,
        InpsVision,
        TppSystmOne,
        VisionApi
    }
}
