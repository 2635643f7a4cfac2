/*
 * Declares Adapter_Dropdown_Login, a public class with no fields, constructors or methods, so it
 * adds no behaviour of its own.
 */
namespace Pelmeto.Mitemex.Adapters
{
    using Android.Content;
	using Android.Graphics;
	using Android.Views;
	using Pelmeto.Mitemex.BL.Controllers;
	using Pelmeto.Mitemex.BL.VO.Tickets;
	using Pelmeto.Mitemex.TextViews;
	using Pelmeto.Mitemex.Views.CustomFlowLayout;
	using Pelmeto.Utils;
	using Java.Interop;
	using c = BL.Controllers.AppController;
	using Android.OS;

	public class Adapter_Dropdown_Login
    {
    }
}
