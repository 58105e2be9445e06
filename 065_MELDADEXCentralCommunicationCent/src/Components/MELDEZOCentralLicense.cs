/*
 * Central license type, adding nothing to MELDEZOLicense.
 */
using MELDADEX.Central.Communication.Components;

namespace MELDADEX.Central.Communication.Central.Components
{
    public class MELDEZOCentralLicense : MELDEZOLicense
    {
    }
}
