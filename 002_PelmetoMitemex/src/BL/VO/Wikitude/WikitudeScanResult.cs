/*
 * Plain holder for a scan result's name and unique id.
 */
using System;
namespace Pelmeto.Mitemex.BL.VO.Wikitude
{
	public class WikitudeScanResult
	{
		public WikitudeScanResult()
		{
		}

        public String name { get; set; }
        public int uniqueId { get; set; }

	}
}
