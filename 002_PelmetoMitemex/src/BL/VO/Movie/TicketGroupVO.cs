using System;
using System.Collections.Generic;
using System.Linq;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.Interfaces;
using Pelmeto.Mitemex.BL.VO.Tickets;

namespace Pelmeto.Mitemex.BL.VO.Movie
{
	/// <summary>
	/// Ticket group vo.
	/// </summary>
	public class TicketGroupVO : ITicketScreenType
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="TicketGroupVO"/> class.
		/// </summary>
		/// <param name="position">Position.</param>
		/// <param name="format">Format.</param>
		/// <param name="sub">Sub.</param>
		/// <param name="version">Version.</param>
		/// <param name="variant">Variant.</param>
		public TicketGroupVO(int position, IList<int> format, IList<int> sub, IList<int> version, string variant)
		{
			// The format, sub and version lists are kept by reference, so later changes to the
			// caller's lists change what EqualsGroup compares.
			Variant = variant;
			Position = position;
			formatList = format;
			subList = sub;
			versionList = version;
			// Starts empty so halls can be added without a null check.
			CinemaHalls = new List<CinemaHallForTicketVO>();
		}

		/// <summary>
		/// Gets or sets the position.
		/// </summary>
		/// <value>The position.</value>
		public int Position { get; set; }

		/// <summary>
		/// Gets or sets the title.
		/// </summary>
		/// <value>The title.</value>
		public string Title { get; set; }

		/// <summary>
		/// Gets or sets the variant.
		/// </summary>
		/// <value>The variant.</value>
		public string Variant { get; set; }

		/// <summary>
		/// Gets or sets the cinema halls.
		/// </summary>
		/// <value>The cinema halls.</value>
		public IList<CinemaHallForTicketVO> CinemaHalls { get; set; }

		#region Private Properties
		/// <summary>
		/// Gets or sets the format list.
		/// </summary>
		/// <value>The format list.</value>
		private IList<int> formatList { get; set; }

		/// <summary>
		/// Gets or sets the sub list.
		/// </summary>
		/// <value>The sub list.</value>
		private IList<int> subList { get; set; }

		/// <summary>
		/// Gets or sets the version list.
		/// </summary>
		/// <value>The version list.</value>
		private IList<int> versionList { get; set; }
		#endregion

		#region Methods Public

		/// <summary>
		/// Determines whether this instance has the given group
		/// </summary>
		/// <returns><c>true</c> if this instance equals group the specified format sub version; otherwise, <c>false</c>.</returns>
		/// <param name="format">Format.</param>
		/// <param name="sub">Sub.</param>
		/// <param name="version">Version.</param>
		/// <param name="variant">Variant.</param>
		public bool EqualsGroup(IList<int> format, IList<int> sub, IList<int> version, string variant)
		{
			// Order-insensitive match: the variants must be equal and each list must have the same
			// items in any order. Equal counts are checked first so SequenceEqual only runs on
			// lists that could match. Example: format {2,1} matches {1,2}.
			if (Variant == variant && format.Count == formatList.Count && sub.Count == subList.Count &&
				version.Count == versionList.Count)
			{
				if (!format.OrderBy(t => t).SequenceEqual(formatList.OrderBy(t => t)))
				{
					return false;
				}
				if (!sub.OrderBy(t => t).SequenceEqual(subList.OrderBy(t => t)))
				{
					return false;
				}
				if (!version.OrderBy(t => t).SequenceEqual(versionList.OrderBy(t => t)))
				{
					return false;
				}
				return true;
			}
			return false;
		}
		#endregion

		/// <summary>
		/// Gets the type of the ticket screen.
		/// </summary>
		/// <value>The type.</value>
		public TicketScreenTypeEnum Type
		{
			get
			{
				return TicketScreenTypeEnum.TICKET;
			}
		}

		/// <summary>
		/// Gets or sets the title to sort on.
		/// </summary>
		/// <value>The title.</value>
		public string SortTitle 
		{
			get;
			set;
		}
	}

	/// <summary>
	/// Cinema hall for ticket vo.
	/// </summary>
	public class CinemaHallForTicketVO
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Pelmeto.Mitemex.BL.VO.Movie.CinemaHallForTicketVO"/> class.
		/// For list of halls etc
		/// </summary>
		public CinemaHallForTicketVO()
		{

		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Pelmeto.Mitemex.BL.VO.Movie.CinemaHallForTicketVO"/> class.
		/// </summary>
		/// <param name="vo">Vo.</param>
		public CinemaHallForTicketVO(MovieInTheaterVO vo)
		{
			// Only the hall number is copied; Hours stays null until the first hour is added.
			HallNumber = vo.screen;
		}

		/// <summary>
		/// Gets or sets the hall number.
		/// </summary>
		/// <value>The hall number.</value>
		public int HallNumber { get; set; }

		/// <summary>
		/// Gets or sets the hours.
		/// </summary>
		/// <value>The hours.</value>
		public IList<TicketHourVO> Hours { get; set; }

		#region Methods Public

		/// <summary>
		/// Adds the hour.
		/// </summary>
		/// <param name="hour">Hour.</param>
		/// <param name="prid">Prid.</param>
		/// <param name="soldout">If set to <c>true</c> soldout.</param>
		/// <param name="saleable">If set to <c>true</c> saleable.</param>
		public void AddHour(string hour, string prid, bool soldout, bool saleable)
		{
			// An hour that is sold out or not saleable is shown as unavailable; public additions
			// are never preselected.
			bool unavailable = soldout || !saleable;
			addHour(hour, prid, unavailable, false);
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Adds the hour.
		/// </summary>
		/// <param name="hour">Hour.</param>
		/// <param name="prid">Prid.</param>
		/// <param name="unavailable">If set to <c>true</c> unavailable.</param>
		/// <param name="selected">If set to <c>true</c> selected.</param>
		private void addHour(string hour, string prid, bool unavailable, bool selected)
		{
			// Hours is created lazily; an empty list is simply replaced by a new one.
			if (Hours == null || Hours.Count == 0)
			{
				Hours = new List<TicketHourVO>();
			}

			Hours.Add(new TicketHourVO(hour, prid, unavailable, selected));
		}
		#endregion
	}
}
