/*
 * Payment-term lookup record that adds no fields to recLookup.
 */
using MELDADEX.RMSPOP.Common;

namespace MELDADEX.POP.DB
{
	public class recPayTerm : recLookup
	{
	}
}
