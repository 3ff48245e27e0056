/*
 * Lookup record for a charge, adding a tax ID and an inactive flag to recLookup.
 */
using MELDADEX.RMSPOP.Common;

namespace MELDADEX.POP.DB
{
	public class recCharge : recLookup
	{
		public int TaxID;
        public bool Inactive;
	}
}
