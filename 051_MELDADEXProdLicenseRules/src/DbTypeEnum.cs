/*
 * Marks a database as store or HQ, with 0 for an unknown type.
 */
namespace MELDADEX.ProdLicense.Rules
{
    public enum DbTypeEnum
	{
		dbtypeUnknown = 0,
		dbtypeStore	= 1,
		dbtypeHQ = 2
	}
}
