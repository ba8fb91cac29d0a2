// Stand-in for the ERP framework (VIP.Base.BaseBO.Notification.SI): which notifications an entity may see in self
// service, written from its callers. The rows (GenEntityID, NotificationHeaderID) are those of oAllowESSNotificationView.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Notification.SI
{
    public class iAllowESSNotificationView
    {
        public iAllowESSNotificationView(int genEntityID, int notificationHeaderID)
        {
            GenEntityID = genEntityID;
            NotificationHeaderID = notificationHeaderID;
        }

        public int GenEntityID { get; set; }
        public int NotificationHeaderID { get; set; }
    }

    public class oAllowESSNotificationView
    {
        public int GenEntityID { get; set; }
        public int NotificationHeaderID { get; set; }
    }

    public class oAllowESSNotificationViewList : List<oAllowESSNotificationView>
    {
        public static Task<oAllowESSNotificationViewList> GetoAllowESSNotificationViewListAsync(iAllowESSNotificationView input, bool ignoreCache = false)
        {
            var list = new oAllowESSNotificationViewList();
            list.AddRange(VIPStore.Match(typeof(oAllowESSNotificationView).Name, input)
                .Select(r => new oAllowESSNotificationView
                {
                    GenEntityID = (int)VIPStore.ConvertTo(r.Value("GenEntityID"), typeof(int)),
                    NotificationHeaderID = (int)VIPStore.ConvertTo(r.Value("NotificationHeaderID"), typeof(int))
                }));
            return Task.FromResult(list);
        }
    }
}
