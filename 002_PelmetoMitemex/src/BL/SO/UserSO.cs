/*
 * JSON shape of a user profile; movies arrive as integer ids, while actors, directors and genres
 * reuse PeopleSO and TermsSO items.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Pelmeto.Mitemex.BL.SO
{
	public class UserSO
	{
		public UserSO()
		{
		}

		public string uid { get; set; }

		public string sid { get; set; }

		public string firstname { get; set; }

		public string lastname { get; set; }

		public string theater { get; set; }

		public string email { get; set; }

		public List<int> movies { get; set; }

		public List<PeopleSO> actors { get; set; }

		public List<PeopleSO> directors { get; set; }

		public List<TermsSO> genres { get; set; }
	}
}
