/*
 * Numbers the database actions; values run 0 to 6, then Script takes 9.
 */
using System;

namespace MELDADEX.ProdLicense.Rules
{
    public enum DbActionEnum
    {
        None = 0,
        Install	= 1,
		Remove = 2,
		Upgrade	= 3,
		Fix = 4,
		Truncate = 5,
		Index = 6,
		Script = 9
    }
}
