/*
 * Turns a notification from loose values, a service object or a database row into a list item
 * reported as a NOTIFICATION collection entry. The service and database constructors use the
 * notification type as the item title, parse timestamps with the invariant culture and derive the
 * status from which timestamps are present. The service constructor also maps a referrer type
 * string onto the refer-type enum, while the database row already stores it as a number.
 */
using System;
using System.Globalization;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.SO;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.DAL.DatabaseObjects;

namespace Pelmeto.Mitemex.BL.VO.MyMitemex
{
    public class NotificationVO : BaseCollectionVO
    {
        public NotificationVO(int position, string title, DateTime date, string content, int status)
            : base(position, title, "", false, false, false)
        {
            CreatedDate = date;
            Content = content;
            // The int is cast without range checking, so any value is accepted even if it names no
            // enum member.
            Status = (MessageNotificationStatusEnum) status;
        }

        public NotificationVO(NotificationSO soObject,int position)
            : base(position,soObject.type,string.Empty,false,false,false)
        {
            NotificationId = soObject.notid;
            NotificationType = soObject.type;
            Content = soObject.desc;

            // Timestamps must match yyyy-MM-dd HH:mm:ss, e.g. 2016-02-24 21:00:00; any other text
            // throws a FormatException.
            CreatedDate = DateTime.ParseExact(soObject.dtime_created, "yyyy-MM-dd HH:mm:ss",
                                                   CultureInfo.InvariantCulture);

            // Status stays at the enum's default when neither a seen nor a read time is set; the
            // read time is checked second, so it overrides SEEN.
            if (!string.IsNullOrEmpty(soObject.dtime_seen))
            {
                Status = MessageNotificationStatusEnum.SEEN;
                SeenDate = DateTime.ParseExact(soObject.dtime_seen, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }

            if (!string.IsNullOrEmpty(soObject.dtime_read))
            {
                Status = MessageNotificationStatusEnum.READ;
                SeenDate = DateTime.ParseExact(soObject.dtime_read, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }

            // A referrer type of movie gives MOVIE and any other non-empty value gives UNKNOWN,
            // and both keep the referrer id. Without a referrer type, a type of exactly top 5
            // gives TOP_5 and anything else gives NONE.
            if (!string.IsNullOrEmpty(soObject.referrer_type))
            {
                switch (soObject.referrer_type)
                {
                    case "movie":
                        NotificationReferType = NotificationReferTypeEnum.MOVIE;
                    break;

                    default:
                        NotificationReferType = NotificationReferTypeEnum.UNKNOWN;
                    break;
                }
                ReferrerId = soObject.referrer_id;
            }
            else if(NotificationType=="top 5")
            {
                NotificationReferType = NotificationReferTypeEnum.TOP_5;
            }
            else
            {
                NotificationReferType = NotificationReferTypeEnum.NONE;
            }
        }

        public NotificationVO(DBNotification dbObject)
            : base(0,dbObject.Type,string.Empty,false,false,false)
        {
            NotificationId = dbObject.Id;
            NotificationType = dbObject.Type;
            CreatedDate = DateTime.ParseExact(dbObject.Created, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            if(!string.IsNullOrEmpty(dbObject.Seen))
            {
                Status = MessageNotificationStatusEnum.SEEN;
                SeenDate = DateTime.ParseExact(dbObject.Seen, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }

            if(!string.IsNullOrEmpty(dbObject.Read))
            {
                Status = MessageNotificationStatusEnum.READ;
                SeenDate = DateTime.ParseExact(dbObject.Read, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            // The stored number is cast straight to the enum.
            NotificationReferType = (NotificationReferTypeEnum) dbObject.ReferrerType;
            ReferrerId = dbObject.ReferrerId;
            Content = dbObject.Description;
        }

        #region Properties
        public int NotificationId { get; private set; }
        public string NotificationType { get; private set; }
        public string Time
        {
            get
            {
                var timeStr = "";
                // An unassigned CreatedDate is DateTime.MinValue and yields an empty string.
                // Otherwise its day of year is compared with today's to choose between a
                // clock-time format and a day-number format.
                if (CreatedDate != DateTime.MinValue)
                {
                    if (CreatedDate.DayOfYear == DateTime.Now.DayOfYear)
                    {
                        timeStr = CreatedDate.ToString("HHu mm");
                    }
                    else
                    {
                        timeStr = CreatedDate.ToString("dd") + "d";
                    }
                }
                return timeStr;
            }
        }
        public DateTime CreatedDate { get; private set; }
        public DateTime SeenDate { get; set; }
        public DateTime ReadDate { get; set; }
        public string Content { get; private set; }
        public MessageNotificationStatusEnum Status { get; set; }
        public NotificationReferTypeEnum NotificationReferType { get; private set; }
        public int ReferrerId { get; private set; }
        #endregion

        #region BaseCollectionVO

        public override CollectionType Type
        {
            get { return CollectionType.NOTIFICATION; }
        }

        #endregion
    }
}
