// Stand-in for the Configuration Manager console's SDK (the application wrapper of the console):
// binds an application to a connection and gives it the SMS_Application instance that stores it.
using Microsoft.ConfigurationManagement.ApplicationManagement;
using Microsoft.ConfigurationManagement.ApplicationManagement.Serialization;
using Microsoft.ConfigurationManagement.ManagementProvider;
using Microsoft.ConfigurationManagement.ManagementProvider.WqlQueryEngine;
using System.Linq;

namespace Microsoft.ConfigurationManagement.AdminConsole.AppManFoundation
{
    public class AppManWrapper
    {
        private AppManWrapper(WqlConnectionManager connection)
        {
            Connection = connection;
        }

        internal WqlConnectionManager Connection { get; }
        public Application InnerAppManObject { get; set; }
        public IResultObject InnerResultObject { get; internal set; }

        public static AppManWrapper Create(WqlConnectionManager connection, ApplicationFactory factory)
        {
            return new AppManWrapper(connection);
        }
    }

    public class ApplicationFactory
    {
        /// <summary>
        /// Gives the wrapper the SMS_Application of its application: the stored one when the
        /// application was stored before, else a new one, filled from the application.
        /// </summary>
        public void PrepareResultObject(AppManWrapper wrapper)
        {
            Application application = wrapper.InnerAppManObject;
            IResultObject instance = wrapper.Connection.Site.OfClass("SMS_Application")
                .FirstOrDefault(stored => SmsSite.Matches(stored, "ModelName", application.Id))
                ?? wrapper.Connection.CreateInstance("SMS_Application");
            instance["ModelName"].StringValue = application.Id;
            instance["CI_UniqueID"].StringValue = application.Id + "/" + application.Version;
            instance["LocalizedDisplayName"].StringValue = application.Title;
            instance["IsEnabled"].BooleanValue = true;
            instance["IsLatest"].BooleanValue = true;
            instance["IsExpired"].BooleanValue = false;
            instance["SDMPackageXML"].StringValue = SccmSerializer.SerializeToString(application);
            wrapper.InnerResultObject = instance;
        }
    }
}
