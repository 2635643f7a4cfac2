/*
 * Exposes the shared base database controller under this app's namespace and adds nothing to it.
 */
using Pelmeto.BL.Controllers;

namespace Pelmeto.Mitemex.BL.Controllers
{
	public class DatabaseController : BaseDatabaseController
	{
		public DatabaseController()
		{
		}
	}
}
