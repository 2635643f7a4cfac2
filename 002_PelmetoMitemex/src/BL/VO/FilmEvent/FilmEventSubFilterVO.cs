/*
 * Sub-filter entry for film events that keeps its filter type and an optional category; the base
 * class receives the type's hash code together with the display name.
 */
using System;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.VO.BaseVO;

namespace Pelmeto.Mitemex.BL.VO.FilmEvent
{
	public class FilmEventSubFilterVO : BaseSubFilterVO
	{

		public FilmEventSubFilterVO(FilmEventFilterTypeEnum type, string filterName = "") : base(type.GetHashCode(), filterName)
		{
			Type = type;
		}

		public FilmEventSubFilterVO(FilmEventFilterTypeEnum type, FilmEventCategoryEnum category, string filterName = "") : base(type.GetHashCode(), filterName)
		{
			Type = type;
			Category = category;
		}

		public FilmEventFilterTypeEnum Type { get; private set; }

		/// <summary>
		/// Stays at the enum's default value when the first constructor is used.
		/// </summary>
		public FilmEventCategoryEnum Category { get; private set; }
	}
}
