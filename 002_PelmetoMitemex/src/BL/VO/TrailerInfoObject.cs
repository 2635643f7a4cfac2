/*
 * Video trailer details, either copied from a DBVideoMedia row or set directly through the
 * properties.
 */
using System;
using Android.Runtime;
using Pelmeto.Mitemex.DAL.DatabaseObjects;
using Pelmeto.Mitemex.Utils.Constants;

namespace Pelmeto.Mitemex.BL.VO
{
    public class TrailerInfoObject
    {
        public TrailerInfoObject()
        {

        }

        public TrailerInfoObject(DBVideoMedia dbObject)
        {
            filename = dbObject.FileName;
            uri = dbObject.Uri;
            Quality = dbObject.Quality;
            thumbUrl = dbObject.ThumbUrl;
            filemime = dbObject.Mime;
        }

        public string filename { get; set; }

        public string uri { get; set; }

        public string formattedUri { get { return uri.Replace("public://", GeneralConstants.VideoPrefix); } }

        public string filemime { get; set; }

        public string thumbUrl { get; set; }

        public string Quality { get; set; }
    }
}
