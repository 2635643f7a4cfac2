/*
 * Video media item built from a trailer record, using the trailer image as thumbnail and exposing
 * one playable URL picked from the trailer's source lists.
 */
using System.Linq;
using Pelmeto.Mitemex.BL.SO;
using Pelmeto.Mitemex.BL.VO.BaseVO;

namespace Pelmeto.Mitemex.BL.VO.Media
{
	public class VideoMediaVO : BaseMediaVO {
		public VideoMediaVO() {
		}

		public VideoMediaVO(TrailerSO trailer) {
			Trailer = trailer;
			RawThumbUrl = trailer.image;
		}

		public string VideoUrl
		{
			get
			{
				// Searches the 480 list before the 360 list and returns the first entry whose mime
				// text contains "mp4" (for example "video/mp4"); with no trailer or no match it
				// returns an empty string.
				if (Trailer != null) {
					if(Trailer.p480 != null) {
						foreach (var trailerInfo in Trailer.p480) {
							if(trailerInfo.filemime.Contains("mp4")) {
								return trailerInfo.formattedUri;
							}
						}
					}
					if(Trailer.p360 != null) {
						foreach(var trailerInfo in Trailer.p360) {
							if(trailerInfo.filemime.Contains("mp4")) {
								return trailerInfo.formattedUri;
							}
						}
					}
				}
				return "";
			}
		}

		public TrailerSO Trailer { get; set; }
	}
}
