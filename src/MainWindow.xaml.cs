/*
 * Builds a Configuration Manager application from a launcher Install.xml and publishes it to a
 * site. BrowseXML_Click passes the chosen file to ParseInstallXML, which fills the static package
 * fields, the DependencyApps list and the form's text boxes. UploadApplication connects over WQL,
 * runs checkdetails (which also confirms that each dependency application exists) and calls
 * InitiateApplicationCreation. That method creates the application only when no enabled latest
 * revision has the same name, then moves it into a console folder. CreateApplication must run
 * before Store, because it sets the static wrapper and factory that Store writes through. Each
 * step reports progress through LogToWindow into the log text box.
 */
using Microsoft.ConfigurationManagement.AdminConsole.AppManFoundation;
using Microsoft.ConfigurationManagement.ApplicationManagement;
using Microsoft.ConfigurationManagement.ApplicationManagement.Serialization;
using Microsoft.ConfigurationManagement.DesiredConfigurationManagement;
using Microsoft.ConfigurationManagement.DesiredConfigurationManagement.ExpressionOperators;
using Microsoft.ConfigurationManagement.ManagementProvider;
using Microsoft.ConfigurationManagement.ManagementProvider.WqlQueryEngine;
using Microsoft.SystemsManagementServer.DesiredConfigurationManagement.Expressions;
using Microsoft.SystemsManagementServer.DesiredConfigurationManagement.Rules;
using Microsoft.Win32;
using System;
using System.IO;
using System.Management;
using System.Net;
using System.Windows;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;







namespace SCCMApplicationLoader
{
    public partial class MainWindow : Window
    {

        //Installer details from XML
        static string PackageDirectory;
        /// <summary>
        /// Prerequisite application display names taken from PreReq elements. ParseInstallXML
        /// clears and refills it, and readers skip empty entries.
        /// </summary>
        static List<String> DependencyApps = new List<string>();
        /// <summary>
        /// Set from the Package Name attribute, but only inside the Properties loop, so a file with
        /// no Properties element leaves the previous file's name here.
        /// </summary>
        static string NewAppName;
        /// <summary>
        /// These fields take their values from the last Properties element in the XML, because each
        /// element overwrites the values of the one before it.
        /// </summary>
        static string NewAppDescription;
        static string NewAppSoftwareVersion;
        static string NewAppPublisher;
        static string NewAppOwner;
        static string NewAppIcon;

        /// <summary>
        /// Created by CreateApplication for the current connection. Store fails its null check if
        /// it is called before CreateApplication has run.
        /// </summary>
        static Microsoft.ConfigurationManagement.AdminConsole.AppManFoundation.AppManWrapper wrapper;
        /// <summary>
        /// Replaced on every CreateApplication call. Store uses it to build the provider result
        /// object from the application held in wrapper.
        /// </summary>
        static Microsoft.ConfigurationManagement.AdminConsole.AppManFoundation.ApplicationFactory factory;


        public MainWindow()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Prepares a value for use inside a single-quoted WQL string literal. Every query in this
        /// window that compares against user or XML text passes that text through here. A null
        /// value is returned unchanged.
        /// </summary>
        private static string EscapeWql(string value)
        {
            if (value == null)
                return value;
            // Backslashes are doubled before quotes are escaped, so the backslash added in front
            // of a quote is not doubled again. For example, O'Neil\x becomes O\'Neil\\x.
            return value.Replace("\\", "\\\\").Replace("'", "\\'");
        }


        /// <summary>
        /// Adds a dependency on an existing application to the first deployment type of the given
        /// application, then saves the application. For each non-expired revision with the given
        /// display name, it deserializes the revision's SDM XML, builds a rule requiring that
        /// revision's first deployment type, and appends the rule. SMSSiteCode is the full
        /// namespace segment; CreateApplication passes "site_" plus the site code.
        /// </summary>
        private void AddDependency(Microsoft.ConfigurationManagement.ApplicationManagement.Application application, 
            String DependApplicationName, 
            Microsoft.ConfigurationManagement.ManagementProvider.WqlQueryEngine.WqlConnectionManager connection, 
            String SMSSiteCode)
        {

            // Stays true only when the query returns no rows. Rows that are all expired still set
            // it to false, because the flag is cleared before IsExpired is checked.
            Boolean bNotexist = true;
            // The name must match exactly. Every matching revision adds its own rule, so two
            // non-expired revisions produce two dependency rules.
            string wmiQuery = "select * from SMS_Application  where LocalizedDisplayName='" + EscapeWql(DependApplicationName) + "'";
            // This uses System.Management directly rather than the provider connection. A
            // namespace path without a server name connects to WMI on the local machine.
            using (ManagementObjectSearcher wmiData = new ManagementObjectSearcher(@"ROOT\SMS\" + SMSSiteCode, wmiQuery))
            {

                foreach (ManagementObject record in wmiData.Get())
                {


                    bNotexist = false;
                    IResultObject ro = connection.CreateInstance("SMS_ConfigurationItem");

                    string sd = null;
                    // IsExpired is compared as text, so only rows whose value converts to "False"
                    // are processed.
                    if (record["IsExpired"].ToString() == "False")
                    {
                        try
                        {
                            // The CI_ID from the WMI row is the key for fetching the configuration
                            // item through the provider connection. Its SDMPackageXML holds the
                            // full application definition.
                            IResultObject configurationItem = connection.GetInstance("SMS_ConfigurationItem.CI_ID=" + record["CI_ID"]);
                            sd = configurationItem["SDMPackageXML"].StringValue;



                            // Turns the package XML into an Application object, so that its scope,
                            // name, version and deployment types can be referenced by the rule
                            // built below.
                            Microsoft.ConfigurationManagement.ApplicationManagement.Application newApp = Microsoft.ConfigurationManagement.ApplicationManagement.Serialization.SccmSerializer.DeserializeFromString(sd, true);

                            LogToWindow("Dependency App SoftwareVersion = " + newApp.SoftwareVersion);

                            LogToWindow("App Title = " + newApp.Title);
                            LogToWindow("App SoftwareVersion = " + newApp.SoftwareVersion);


                            LogToWindow("App Name  = " + newApp.Name);
                            LogToWindow("App Scope = " + newApp.Scope);
                            LogToWindow("App Id    = " + newApp.Id);

                            // Only the first deployment type of the dependency is logged and
                            // referenced below.
                            LogToWindow("Types[0].Scope          = " + newApp.DeploymentTypes[0].Scope);
                            LogToWindow("DTypes[0].Name          = " + newApp.DeploymentTypes[0].Name);
                            LogToWindow("DTypes[0].Version.Value = " + newApp.DeploymentTypes[0].Version.Value);
                            LogToWindow("DT Application           :" + newApp.DeploymentTypes[0].Application);
                            LogToWindow("DT DeploymentTechnology  :" + newApp.DeploymentTypes[0].DeploymentTechnology);
                            LogToWindow("DT Description           :" + newApp.DeploymentTypes[0].Description);
                            LogToWindow("DT Enabled               :" + newApp.DeploymentTypes[0].Enabled);




                            ScriptInstaller deploymentTypeScript = new ScriptInstaller();
                            DeploymentType SD = new DeploymentType(deploymentTypeScript, "Script", "Native");
                            // Identifies the dependency's first deployment type by its application
                            // scope, name and version plus its own scope, name and version, with
                            // desired state Required.
                            DeploymentTypeIntentExpression deploymenttypeintentexpression1 = new DeploymentTypeIntentExpression(
                                newApp.Scope, newApp.Name, newApp.Version.Value,
                                newApp.DeploymentTypes[0].Scope,
                                newApp.DeploymentTypes[0].Name,
                                newApp.DeploymentTypes[0].Version.Value, DeploymentTypeDesiredState.Required, true);
                            CustomCollection<DeploymentTypeIntentExpression> operands = new CustomCollection<DeploymentTypeIntentExpression>();
                            operands.Add(deploymenttypeintentexpression1);
                            // With one operand, the And expression requires exactly that one
                            // deployment type.
                            DeploymentTypeExpression deploymentTypeExpression = new DeploymentTypeExpression(
                                ExpressionOperator.And, operands);

                            Annotation nodeAnnotation1 = new Annotation();
                            // Title can be null, so an empty string is used for both the display
                            // name and the description text.
                            nodeAnnotation1.DisplayName = new LocalizableString("DisplayName") { Text = newApp.Title ?? "" };
                            nodeAnnotation1.Description = new LocalizableString("Description") { Text = newApp.Title ?? "" };

                            // Format "B" gives a braced GUID, so each rule id is unique, for
                            // example Dependency_{…}. The rule's severity is Critical.
                            DeploymentTypeRule requirementTypeRule = new DeploymentTypeRule(
                                   "Dependency_" + Guid.NewGuid().ToString("B"),
                                   NoncomplianceSeverity.Critical,
                                    nodeAnnotation1,
                                  deploymentTypeExpression);
                         
                            /////////////////// ADD to Dependent

                            application.DeploymentTypes[0].Dependencies.Add(
                                  requirementTypeRule);


                            // The same rule object is also attached to a new script deployment
                            // type that is added to the deserialized dependency object.
                            newApp.DeploymentTypes.Add(SD);
                            SD.Title = "NewDependencyTitle";
                        
                            // DT Dependencies
                            SD.Dependencies.Add(requirementTypeRule);





                        }
                        catch (SmsException ex)
                        {
                            LogToWindow("Failed to retrieve configuration item xml. \\n" +
                                       ex.Message);
                            // The error is rethrown after logging, so CreateApplication stops at
                            // this dependency. Other exception types are not caught here.
                            throw;
                        }

                    }
                }


                // Only logs. The caller's loop continues, and the Store call below still runs.
                if (bNotexist)
                {
                    LogToWindow(" ****** ERROR PreExisting Dependency not found ");
                    LogToWindow("      " + DependApplicationName);
                    LogToWindow("      Application Creation cannot proceed");



                }
            }
            

            // Runs once per dependency. With three dependencies, the application is put three
            // times before CreateApplication's final Store.
            Store(application);



        }


        /// <summary>
        /// Reads a launcher XML into the static fields and the form. The file is first copied to
        /// %TEMP%\Install.xml with overwrite, and the copy is loaded. The method returns 0 whenever
        /// it finishes; a missing file changes nothing. A missing Package root or Name attribute
        /// makes the chained Element/Attribute calls throw a NullReferenceException.
        /// </summary>
        public int ParseInstallXML(string InstallXMLLocation)
        {


            string tempPath = System.Environment.ExpandEnvironmentVariables("%TEMP%");
            

            if (File.Exists(InstallXMLLocation))
            {


                // The fixed temporary name means every parse, and CheckDependenciesExist,
                // overwrites the same copy.
                File.Copy(InstallXMLLocation, tempPath + "\\Install.xml", true);
                XDocument xDoc = XDocument.Load(tempPath + "\\Install.xml");


                string packageName = xDoc.Element("Package").Attribute("Name").Value;
                // The query is deferred until the foreach below. Descendants finds Properties at
                // any depth, and each one needs all five child elements, or .Value on a missing
                // element throws during enumeration.
                var NewSoftware = from r in xDoc.Descendants("Properties")                                        
                                  select new
                                  {

                                      Description = r.Element("Description").Value,
                                      Owner = r.Element("Owner").Value,
                                      Publisher = r.Element("Publisher").Value,
                                      Icon = r.Element("Icon").Value,
                                      Version = r.Element("Version").Value,
                                  };

                // When there are several Properties elements, the last one wins. When there are
                // none, the static fields keep their earlier values.
                foreach (var application in NewSoftware)
                {

                    NewAppName = packageName;
                    NewAppDescription = application.Description;
                    NewAppOwner = application.Owner;
                    NewAppPublisher = application.Publisher;
                    NewAppSoftwareVersion = application.Version;
                    NewAppIcon = application.Icon;


                }

                //Iterate dependencies - Using it here to display
                //          Proect is actually carried out within CreateApplication
                textBoxPackageName.Text = Properties.Settings.Default.AppNamePrepend.ToString() + packageName + Properties.Settings.Default.AppNameAppend.ToString();
                // These boxes show the static fields, so they can show the previous file's values
                // when this file has no Properties element.
                textBoxDescription.Text = NewAppDescription;
                textBoxPublisher.Text = NewAppPublisher;
                textBoxOwner.Text = NewAppOwner;
                textBoxVersion.Text = NewAppSoftwareVersion;

                //Collection width name of application
                textBoxCollectionMachineRequired.Text = Properties.Settings.Default.ColDeviceMandPrepend.ToString() + packageName + Properties.Settings.Default.ColDeviceMandAppend.ToString();
                // Each collection name is a settings prefix, then the package name, then a
                // settings suffix. For example, a prefix "DEV_" and an empty suffix with package
                // "Foo" give "DEV_Foo".
                textBoxCollectionMachineAvailable.Text = Properties.Settings.Default.ColDeviceAvailPrepend.ToString() + packageName + Properties.Settings.Default.ColDeviceAvailAppend.ToString();
                textBoxCollectionUserRequired.Text = Properties.Settings.Default.ColUserMandPrepend.ToString() + packageName + Properties.Settings.Default.ColUserMandAppend.ToString();
                textBoxCollectionUserAvailable.Text = Properties.Settings.Default.ColUserAvailPrepend.ToString() + packageName + Properties.Settings.Default.ColUserAvailAppend.ToString();

                LogToWindow("PackageName = " + packageName);

                // Cleared first so that browsing to another file does not add its PreReq names to
                // the earlier ones.
                DependencyApps.Clear();
                int dependencyNumber = 1;
                // Takes PreReq children of every Dependencies element. el.Value is the element's
                // concatenated text, so an empty element adds "".
                foreach (XElement el in xDoc.Descendants("Dependencies").Elements("PreReq"))
                {

                    LogToWindow("Dependency " + dependencyNumber + "    = " + el.Value);
                    DependencyApps.Add(el.Value);
                    dependencyNumber++;


                }



            }

            return 0;
        }


        /// <summary>
        /// Saves an application through the AppMan wrapper. The wrapper is given the application,
        /// the factory prepares its WMI result object, and Put writes it to the provider. Every
        /// exception is caught and logged, never rethrown, so callers continue even after a failed
        /// save.
        /// </summary>
        public void Store(Microsoft.ConfigurationManagement.ApplicationManagement.Application application)
        {
            Validator.CheckForNull(application, "application");
            Validator.CheckForNull(wrapper, "wrapper");
            Exception caughtException = null;
            try
            {
                wrapper.InnerAppManObject = application;
                factory.PrepareResultObject(wrapper);
                wrapper.InnerResultObject.Put();

            }

            catch (SmsException ex)
            {
                caughtException = ex;
            }
            catch (Exception ex)
            {
                caughtException = ex;
            }
            // Exceptions of every type end up here only as a log line. CreateApplication still
            // goes on to create collections after a failed save.
            if (caughtException != null)
            {
                LogToWindow("ERROR saving application [{0}] " + caughtException.Message);
            }
            else
            {



                LogToWindow("Successfully saved application.");
            }



        }




      

        /// <summary>
        /// Opens a WQL connection to the site provider. When the server name equals this machine's
        /// host name (compared case-insensitively), the connection is made without credentials;
        /// otherwise the user name and password are supplied. Returns null on SmsException or
        /// UnauthorizedAccessException, and other exceptions propagate, so callers must check for
        /// null.
        /// </summary>
        public WqlConnectionManager Connect(string serverName, string userName, string userPassword)
        {
            try
            {
                SmsNamedValuesDictionary namedValues = new SmsNamedValuesDictionary();
                WqlConnectionManager connection = new WqlConnectionManager(namedValues);

                


                // Host "SCCM01" with server text "sccm01" counts as local. A fully qualified
                // "sccm01.corp" does not match the short host name, so it takes the credentialed
                // branch.
                if (Dns.GetHostName().ToUpper() == serverName.ToUpper())
                {
                    connection.Connect(serverName);
                    LogToWindow("Local WQL Connection Made");


                }
                else
                {
                    connection.Connect(serverName, userName, userPassword);
                    LogToWindow("Remote WQL Connection Made: " + serverName);


                }

                return connection;
            }
            catch (SmsException ex)
            {
                LogToWindow("WQL Failed to Connect. Error:" + ex.Message);
                return null;
            }
            catch (UnauthorizedAccessException authEx)
            {
                LogToWindow("WQL Failed to authenticate. Error:" + authEx.Message);
                return null;
            }



        }



        /// <summary>
        /// Builds the application entirely from the current form values, adds its dependencies,
        /// validates it and saves it. It then creates, deploys and optionally files one collection
        /// for each checked box. Values come from the text boxes rather than the static fields, so
        /// any edits made after parsing are honoured.
        /// </summary>
        private void CreateApplication(Microsoft.ConfigurationManagement.ManagementProvider.WqlQueryEngine.WqlConnectionManager connection)
        {

            string SiteServer = textBoxSiteServer.Text;  //connection params
            string ApplicationName = textBoxPackageName.Text;

            LogToWindow("Creating Connection to Provider " + SiteServer);

            factory = new Microsoft.ConfigurationManagement.AdminConsole.AppManFoundation.ApplicationFactory();
            // These statics tie Store to this connection. The as cast yields null if Create
            // returns a different type, and Store's null check then rejects the save.
            wrapper = Microsoft.ConfigurationManagement.AdminConsole.AppManFoundation.AppManWrapper.Create(connection, factory) as Microsoft.ConfigurationManagement.AdminConsole.AppManFoundation.AppManWrapper;

            // The folder that contains the chosen Install.xml. This whole folder is imported as
            // the deployment type's content.
            PackageDirectory = System.IO.Path.GetDirectoryName(textBoxLauncherLocation.Text);

            // Apply custom scope to ease cleanup of created objects if needed
            Microsoft.ConfigurationManagement.ApplicationManagement.Application.DefaultScope = "SCCMAppLoaderId";

            //Add the Application
            LogToWindow("Creating Application Object");
            // DefaultScope is a static property set just before this line, so it stays in effect
            // for any later Application objects created in the process.
            Microsoft.ConfigurationManagement.ApplicationManagement.Application app = new Microsoft.ConfigurationManagement.ApplicationManagement.Application();

            app.Title = textBoxPackageName.Text;
            app.SoftwareVersion = textBoxVersion.Text;
            app.Publisher = textBoxPublisher.Text;
            // This culture-based value is temporary; it is overwritten with "en-US" before the
            // display info is added.
            app.DisplayInfo.DefaultLanguage =
                System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
           
            LogToWindow("Creating Application Display Info");
            // Assign the display info
            AppDisplayInfo di = new AppDisplayInfo();
            di.Title = textBoxPackageName.Text;
            di.Description = textBoxDescription.Text;
            // Fixed to en-US to match the default language that is set before this display info is
            // added.
            di.Language = "en-US";

           

            ScriptInstaller scriptInstaller = new ScriptInstaller();

            scriptInstaller.InstallCommandLine = "Launcher.exe";
            // Both command lines run the same launcher; /Remove selects uninstall.
            scriptInstaller.UninstallCommandLine = "Launcher.exe /Remove";

            Script StaticScript = new Script();
            StaticScript.Text = "return 0;";
            StaticScript.Language = ScriptLanguage.Vbscript.ToString();
            // A static VBScript detection script is attached first; the detection method is
            // switched to Enhanced further down.
            scriptInstaller.DetectionScript = StaticScript;
            


            // Add the source files (content) to the installer
            LogToWindow("Uploading Content");
            Content sourceFiles;
            // When the folder is missing, or the importer returns null, the installer gets no
            // content and no install content reference, but the application is still built and
            // saved.
            if (Directory.Exists(PackageDirectory))
            {
                sourceFiles =
                    ContentImporter.CreateContentFromFolder(PackageDirectory);
                if (sourceFiles != null)
                {
                    scriptInstaller.Contents.Add(sourceFiles);
                    scriptInstaller.InstallContent = new ContentRef(sourceFiles);
                }

            }



            //Create detection with an enhanced method
            LogToWindow("Enabling Enhanced File Detection");
            // Detection checks for a file named after the application in the Windows Logs folder.
            // For ApplicationName "APP_Foo", the path is %Windir%\Logs\APP_Foo.sig, checked as a
            // 64-bit path.
            scriptInstaller.DetectionMethod = DetectionMethod.Enhanced;
            EnhancedDetectionMethod enhancedDetectionMethod = new EnhancedDetectionMethod();
            FileOrFolder file1 = new FileOrFolder(ConfigurationItemPartType.File, null);
            file1.FileOrFolderName = ApplicationName + ".sig";
            file1.Path = "%Windir%\\Logs";
            file1.Is64Bit = true;
            file1.SettingDataType = Microsoft.SystemsManagementServer.DesiredConfigurationManagement.Expressions.DataType.Int64;
            enhancedDetectionMethod.Settings.Add(file1);


            // Refers to the file setting by its logical name, scoped to this application's scope,
            // name and version. A version with no value becomes 0 through GetValueOrDefault.
            SettingReference ifFileExistsOperand = new SettingReference(app.Scope, app.Name, app.Version.GetValueOrDefault(), file1.LogicalName, file1.SettingDataType, file1.SourceType, false);
            ifFileExistsOperand.MethodType = ConfigurationItemSettingMethodType.Value;
            ConstantValue VersionZero = new ConstantValue("0", Microsoft.SystemsManagementServer.DesiredConfigurationManagement.Expressions.DataType.Int64);
            CustomCollection<Microsoft.SystemsManagementServer.DesiredConfigurationManagement.Expressions.ExpressionBase>
                OperandExpressions = new CustomCollection<Microsoft.SystemsManagementServer.DesiredConfigurationManagement.Expressions.ExpressionBase>();
            OperandExpressions.Add(ifFileExistsOperand);
            OperandExpressions.Add(VersionZero);
            // The rule holds when the referenced setting's value is not equal to the Int64
            // constant 0.
            Microsoft.SystemsManagementServer.DesiredConfigurationManagement.Expressions.Expression simpleExpression =
                new Microsoft.SystemsManagementServer.DesiredConfigurationManagement.Expressions.Expression(Microsoft.ConfigurationManagement.DesiredConfigurationManagement.ExpressionOperators.ExpressionOperator.NotEquals, OperandExpressions);
            // The rule is named IsInstalledRule, has severity None and no annotation.
            var rule = new Microsoft.SystemsManagementServer.DesiredConfigurationManagement.Rules.Rule("IsInstalledRule", Microsoft.SystemsManagementServer.DesiredConfigurationManagement.Rules.NoncomplianceSeverity.None, null, simpleExpression);
            
            enhancedDetectionMethod.Rule = rule;

            scriptInstaller.EnhancedDetectionMethod = enhancedDetectionMethod;

            // Create a new deployment type based on the installer and add it to our app
            LogToWindow("Adding Deployment Type");
            // The title is copied from the application, so the deployment type and the application
            // share the same name.
            DeploymentType SD = new DeploymentType(scriptInstaller, "Script", "Native");

            SD.Title = app.Title;
            app.DeploymentTypes.Add(SD);

            //Republish default.  It can get confused here otherwise, assuming an incorrect language is in play
            app.DisplayInfo.DefaultLanguage = "en-US";
            // Added after the default language is reset, so the display info and the default
            // language are both en-US.
            app.DisplayInfo.Add(di);

            LogToWindow("Dependency Review");

            // DT Dependencies
            foreach (string DependencyElem in DependencyApps)
            {

                // Blank names are skipped. The site code gets a "site_" prefix to form the WMI
                // namespace segment.
                if (DependencyElem != "")
                {

                    LogToWindow("Adding Dependency " + DependencyElem);
                    // Each call saves the application. An SmsException from the dependency lookup
                    // propagates out of this method, so no collections are created.
                    AddDependency(app, DependencyElem, connection, "site_" + textBoxSiteCode.Text);


                }
            }


            // Validate and save the application
            app.Validate();
            // The final save, made after all dependency rules have been added.
            Store(app);

            LogToWindow("Creating Collections");
           

            // Each of the four blocks below follows the same steps: create the collection or find
            // an existing one by name and type, deploy the application to it, and move it into the
            // configured folder when that folder setting is non-empty.
            int folderTargetNumber = 0;
            string collecId = "";
            //Machine Mandatory Collection
            if (checkBoxMachineMandtory.IsChecked == true)
            {


                // Device collections use collection type 2 with SMS_R_System and are filed under
                // object type 5000. Offer type 0 makes this deployment Required.
                collecId = CreateCollection(connection, textBoxCollectionMachineRequired.Text, "", true, "SMS_R_System", 2, "SMS00001", 2);
                AddCollectiontoApplication(ApplicationName, textBoxCollectionMachineRequired.Text, connection,
                    textBoxSiteCode.Text, 0, 2);

                if (Properties.Settings.Default.ColDeviceMandFolder.ToString() != "")
                {

                    // Finds or creates the folder under the root (parent 0), and then moves the
                    // collection from the root into it.
                    folderTargetNumber = CheckCreateConsoleFolder(connection, Properties.Settings.Default.ColDeviceMandFolder.ToString(), 5000, 0);
                    MoveConsoleFolderItem(connection, collecId, 5000, 0, folderTargetNumber);
                }

            }
            //Machine Available Collections
            folderTargetNumber = 0;
            collecId = "";
            if (checkBoxMachineAvailable.IsChecked == true)
            {

                // Same as the mandatory device block, except that offer type 2 makes the
                // deployment Available.
                collecId = CreateCollection(connection, textBoxCollectionMachineAvailable.Text, "", true, "SMS_R_System", 2, "SMS00001", 2);
                AddCollectiontoApplication(ApplicationName, textBoxCollectionMachineAvailable.Text, connection,
                     textBoxSiteCode.Text, 2, 2);


                if (Properties.Settings.Default.ColDeviceAvailFolder.ToString() != "")
                {
                    folderTargetNumber = CheckCreateConsoleFolder(connection, Properties.Settings.Default.ColDeviceAvailFolder.ToString(), 5000, 0);
                    MoveConsoleFolderItem(connection, collecId, 5000, 0, folderTargetNumber);
                }
            }


            //User Mandatory Collection
            folderTargetNumber = 0;
            collecId = "";
            if (checkBoxUserMandatory.IsChecked == true)
            {

                // User collections use collection type 1 with SMS_R_UserGroup and are filed under
                // object type 5001.
                collecId = CreateCollection(connection, textBoxCollectionUserRequired.Text, "", true, "SMS_R_UserGroup", 2, "SMS00004", 1);
                AddCollectiontoApplication(ApplicationName, textBoxCollectionUserRequired.Text, connection,
                     textBoxSiteCode.Text, 0, 1);


                if (Properties.Settings.Default.ColUserMandFolder.ToString() != "")
                {
                    folderTargetNumber = CheckCreateConsoleFolder(connection, Properties.Settings.Default.ColUserMandFolder.ToString(), 5001, 0);
                    MoveConsoleFolderItem(connection, collecId, 5001, 0, folderTargetNumber);
                }
            }

            //User Available Collection
            folderTargetNumber = 0;
            collecId = "";
            if (checkBoxUserAvailable.IsChecked == true)
            {


                // Available user deployment: offer type 2 on a user collection.
                collecId = CreateCollection(connection, textBoxCollectionUserAvailable.Text, "", true, "SMS_R_UserGroup", 2, "SMS00004", 1);
                AddCollectiontoApplication(ApplicationName, textBoxCollectionUserAvailable.Text, connection,
                      textBoxSiteCode.Text, 2, 1);

                if (Properties.Settings.Default.ColUserAvailFolder.ToString() != "")
                {
                    folderTargetNumber = CheckCreateConsoleFolder(connection, Properties.Settings.Default.ColUserAvailFolder.ToString(), 5001, 0);
                    MoveConsoleFolderItem(connection, collecId, 5001, 0, folderTargetNumber);

                }
            }



            LogToWindow("Application Created");



        }

        /// <summary>
        /// Returns false when any non-blank name in DependencyApps has no enabled application with
        /// that display name, and true otherwise, including when the list is empty. A failed query
        /// is only logged and leaves the result unchanged. With a null connection, the access to
        /// QueryProcessor throws inside the try, and the bare catch logs it.
        /// </summary>
        private Boolean CheckDependenciesExist(Microsoft.ConfigurationManagement.ManagementProvider.WqlQueryEngine.WqlConnectionManager connection)
        {
            // Starts true, so only a confirmed zero count can make the result false.
            Boolean bDependenciesPresent = true;
            int dependencyCount = 0;
            LogToWindow("Checking Dependency Applications exist");

            string tempPath = System.Environment.ExpandEnvironmentVariables("%TEMP%");

            // When the launcher XML exists, copies it again to the same temporary path, overwriting
            // the copy made while browsing.
            if (File.Exists(textBoxLauncherLocation.Text))
            {
                File.Copy(textBoxLauncherLocation.Text, tempPath + "\\Install.xml", true);
                XDocument xDoc = XDocument.Load(tempPath + "\\Install.xml");
            }

            foreach (string DependencyElem in DependencyApps)
            {
                if (DependencyElem != "")
                {
                    LogToWindow("Query of Application Array started");

                    try
                    {
                        // The count query returns one row with a Count property. For example, two
                        // enabled revisions of the same name give Count 2, which counts as found.
                        IResultObject ro = connection.QueryProcessor.ExecuteQuery("select count(*) from SMS_Application where LocalizedDisplayName='" + EscapeWql(DependencyElem) + "' and IsEnabled=1");
                        foreach (IResultObject searchObject in ro)
                        {




                            // Each row overwrites the count; the decision below is made for each
                            // row.
                            dependencyCount = searchObject["Count"].IntegerValue;



                            if (dependencyCount == 0)
                            {
                                LogToWindow("Dependency doesnt exist " + DependencyElem);
                                bDependenciesPresent = false;

                            }
                            else
                            { LogToWindow("Dependency found " + DependencyElem); }

                        }
                    }

                    catch
                    {


                        LogToWindow("Unable to query Dependency Applications with WMI Connection");

                    }

                }


            }


            return bDependenciesPresent;


        }


        /// <summary>
        /// Opens its own connection, separate from the one UploadApplication used for its checks.
        /// When no enabled latest revision has the package name, it creates the application,
        /// queries again for its ModelName, and moves it into the configured folder under object
        /// type 6000. When one already exists, it only logs.
        /// </summary>
        private void InitiateApplicationCreation()
        {
            Boolean bExists = false;
            string ModelName ="";
            int folderTargetNumber = 0;

                
            // Connect
            WqlConnectionManager WMIConnection = Connect(textBoxSiteServer.Text, textBoxUserName.Text, passwordBox1.Password);

            //Specify the WQL Query
            IResultObject ro = WMIConnection.QueryProcessor.ExecuteQuery("select * from SMS_Application where LocalizedDisplayName ='" + EscapeWql(textBoxPackageName.Text) + "'and IsEnabled=1 and IsLatest = 1");

            //Get the query Results
            foreach (IResultObject searchObject in ro)
            {

                // Any returned row marks the application as existing; ModelName ends up as the
                // value from the last row.
                if (searchObject != null)
                {
                    bExists = true;
                    ModelName = searchObject.PropertyList["ModelName"];

                }

            }
            if (!bExists)
            {
                LogToWindow("Application doesnt exist");
                CreateApplication(WMIConnection);

                //Get new ModelName to move object
                ro = WMIConnection.QueryProcessor.ExecuteQuery("select * from SMS_Application where LocalizedDisplayName ='" + EscapeWql(textBoxPackageName.Text) + "'and IsEnabled=1 and IsLatest = 1");


                // ModelName is read back from the provider after creation. If the save failed, no
                // row is returned and ModelName stays empty.
                foreach (IResultObject searchObject in ro)
                {

                    if (searchObject != null)
                    {

                        ModelName = searchObject.PropertyList["ModelName"];

                    }

                }

                    

                //Handle Foldering
                if (Properties.Settings.Default.ApplicationFolder.ToString() != "")
                {

                    // The application folder is found or created under the root, and the
                    // application is moved into it by its ModelName.
                    folderTargetNumber = CheckCreateConsoleFolder(WMIConnection, Properties.Settings.Default.ApplicationFolder.ToString(), 6000, 0);
                    LogToWindow("Moving Application - " + ModelName + " to " + folderTargetNumber.ToString());
                    MoveConsoleFolderItem(WMIConnection, ModelName, 6000, 0, folderTargetNumber);
                }

            }
            else
            {
                LogToWindow("Application already exists - " + textBoxPackageName.Text);

            }
        }





        /// <summary>
        /// Builds an error message, or an empty string when every check passes. Each problem is
        /// added to the front, so the last failed check is listed first. For example, a blank user
        /// name plus a local path gives the UNC message followed by the user name message.
        /// </summary>
        private string checkdetails(Microsoft.ConfigurationManagement.ManagementProvider.WqlQueryEngine.WqlConnectionManager connection)
        {
            string results = "";

            if (textBoxSiteServer.Text == "")
                results = "SiteServer Authentication is currently blank " + System.Environment.NewLine + results;
            if (textBoxUserName.Text == "")
                results = "Username Authentication is currently blank " + System.Environment.NewLine + results;
            if (passwordBox1.Password == "")
                results = "No Password provided for SCCM " + System.Environment.NewLine + results;
            // This runs a provider query per dependency even when an earlier field check has
            // already failed.
            if (!CheckDependenciesExist(connection))
                results = "Application requires dependent applications that cannot be found in the SCCM system. " + System.Environment.NewLine + results;
            // The path must begin with two backslashes. "\\server\share\Install.xml" gives index 0
            // and passes; "C:\pkg\Install.xml" gives -1 and is reported.
            if (textBoxLauncherLocation.Text.IndexOf(@"\\") != 0)
                results = "Packages must be uploaded from a network based, UNC Path.  This is currently: " + textBoxLauncherLocation.Text + System.Environment.NewLine + results;

            return results;

        }



        /// <summary>
        /// Upload button handler. It saves settings, clears the log, connects, collects validation
        /// errors, and starts creation only when there are no errors and the connection is not
        /// null. "Finished" is logged in every case.
        /// </summary>
        private void UploadApplication(object sender, RoutedEventArgs e)
        {

            // Writes the application settings to storage before anything else in the upload runs.
            Properties.Settings.Default.Save();
            String myErrors = "";
            Boolean bProceed = true;

            // The log is cleared so each upload's messages start in an empty box.
            textBoxLogResults.Text = "";
            // Connect
            WqlConnectionManager WMIConnection = Connect(textBoxSiteServer.Text, textBoxUserName.Text, passwordBox1.Password);


            myErrors = checkdetails(WMIConnection);
            if (myErrors != "")
            {
                bProceed = false;
                textBoxLogResults.Text = textBoxLogResults.Text + System.Environment.NewLine + myErrors;
                textBoxLogResults.ScrollToEnd();
            }



            // A null connection blocks creation even when checkdetails returned no text.
            if (WMIConnection == null)
                {
                bProceed = false;
                    textBoxLogResults.Text = textBoxLogResults.Text + System.Environment.NewLine +  "Unable to create a connection to the SCCM Server";
                }

            if (bProceed)
            {
                InitiateApplicationCreation();
            }

            LogToWindow("Finished");

        }



        /// <summary>
        /// Deploys the named application to the named collection. It looks up the collection's ID
        /// by name and type, and the latest enabled revision's CI_ID and CI_UniqueID. It skips the
        /// deployment when an assignment for that application and collection name already exists.
        /// Otherwise it creates an SMS_ApplicationAssignment. Only UnauthorizedAccessException is
        /// caught; provider errors propagate.
        /// </summary>
        private void AddCollectiontoApplication(string ApplicationName, string CollectionName, Microsoft.ConfigurationManagement.ManagementProvider.WqlQueryEngine.WqlConnectionManager connection, string SMSSiteCode, int iOfferType, int CollectionType)
        {
            string CI_ID = null;
            string CI_UniqueID = null;
            string CollectionID = null;

            LogToWindow("Adding Collection to Application : ");


            //Get the Device Collection ID.  Note: Could use this to assignall if required.
            IResultObject rox = connection.QueryProcessor.ExecuteQuery("Select * from SMS_Collection where Name='" + EscapeWql(CollectionName) + "' and collectiontype='" + CollectionType + "'");
            // The last matching row wins. With no match, CollectionID stays null, and that null is
            // what the assignment's TargetCollectionID receives.
            foreach (IResultObject searchObject in rox)
            {

                if (searchObject != null)
                {
                    CollectionID = searchObject.PropertyList["CollectionID"];
                    

                }

            }

            LogToWindow("Collection ID  = " + CollectionID + " type = " + CollectionType);
            



                //Get the Application Details
                IResultObject appLoc = connection.QueryProcessor.ExecuteQuery("select * from SMS_Application where LocalizedDisplayName='" + EscapeWql(ApplicationName) + "' and IsEnabled=1 and IsLatest = 1");
                foreach (IResultObject searchObject in appLoc)
                {


                    if (searchObject != null)
                    {
                        LogToWindow("Application Details");
                        LogToWindow("LocalizedDisplayName  = " + searchObject["LocalizedDisplayName"].StringValue);
                        CI_ID = searchObject.PropertyList["CI_ID"];
                        LogToWindow("CI_ID                 = " + searchObject["CI_ID"].StringValue);
                        CI_UniqueID = searchObject.PropertyList["CI_UniqueID"];
                        LogToWindow("CI_UniqueID           = " + searchObject["CI_UniqueID"].StringValue);
                        LogToWindow("IsEnabled             = " + searchObject["IsEnabled"].StringValue);
                    }

                }

           

            // The deployment goes ahead when either identifier was found.
            if (CI_UniqueID != null || CI_ID != null) // Only manage request if applciation info is found
            {
                try
                {

                    // Reset Boolean for detecting current deployment
                    Boolean lfExists = false;

                    // Grab me all the deplomyments to look for existing ones
                    IResultObject assignments = connection.QueryProcessor.ExecuteQuery("Select * from SMS_ApplicationAssignment where ApplicationName='" + EscapeWql(ApplicationName) + "' and CollectionName ='" + EscapeWql(CollectionName) + "'");
                    // Any row at all means a deployment already exists, so repeated runs do not
                    // create duplicates for the same application and collection names.
                    foreach (IResultObject searchObject in assignments)
                    {

                        lfExists = true;


                    }

                    if (!lfExists)   //Do not create the application assignment if one already exists
                    {

                        IResultObject newAppAssignment = connection.CreateInstance("SMS_ApplicationAssignment");


                        // One timestamp is used for both the start time and the deadline, so a
                        // Required deployment is due as soon as it starts.
                        DateTime time = DateTime.Now;




                        newAppAssignment["ApplicationName"].StringValue = ApplicationName;
                        newAppAssignment["AssignedCI_UniqueID"].StringValue = CI_UniqueID;
                        // CI_ID comes back as text and is parsed into the single-element integer
                        // array of assigned CIs.
                        int[] assignedIDs = new int[] { int.Parse(CI_ID) };
                        newAppAssignment["AssignedCIs"].IntegerArrayValue = assignedIDs;
                        // Every collection gets the same assignment name, the application name
                        // plus "_Deployment".
                        newAppAssignment["AssignmentName"].StringValue = ApplicationName + "_Deployment";
                        newAppAssignment["OfferTypeID"].LongValue = iOfferType;    // (Required=0, Available=2)
                        newAppAssignment["CollectionName"].StringValue = CollectionName;
                        newAppAssignment["DisableMomAlerts"].BooleanValue = true;
                        newAppAssignment["AssignmentDescription"].StringValue = "Script Created";
                        // Only Required deployments (offer type 0) get an enforcement deadline;
                        // Available ones have none.
                        if (iOfferType == 0)
                        {
                            newAppAssignment["EnforcementDeadline"].DateTimeValue = time;
                        }
                        newAppAssignment["NotifyUser"].BooleanValue = false;
                        newAppAssignment["DesiredConfigType"].IntegerValue = 1;  //Install Action
                        newAppAssignment["OverrideServiceWindows"].BooleanValue = false;
                        newAppAssignment["RebootOutsideOfServiceWindows"].BooleanValue = false;
                        newAppAssignment["RequireApproval"].BooleanValue = false;
                        newAppAssignment["StartTime"].DateTimeValue = time;
                        newAppAssignment["SuppressReboot"].LongValue = 0;
                        newAppAssignment["TargetCollectionID"].StringValue = CollectionID;
                        newAppAssignment["UseGMTTimes"].BooleanValue = false;
                        newAppAssignment["UserUIExperience"].BooleanValue = false;
                        newAppAssignment["WoLEnabled"].BooleanValue = false;
                        newAppAssignment["LocaleID"].LongValue = 1033; //English


                        // Put writes the new assignment to the provider.
                        newAppAssignment.Put();
                    }
                    else
                    { LogToWindow("Application Assignment already existed"); }
                }
                catch (UnauthorizedAccessException ue)
                {
                    LogToWindow("Application Assignment Failed " + ue.Message);
                }



            }
            else
            {

                LogToWindow("Application Assignment Halted - null CI");



            }



        }


        /// <summary>
        /// Moves one console item between folders by calling the static MoveMembers method on
        /// SMS_ObjectContainerItem with a single instance key. Callers always move from the root
        /// (0). An SmsException is logged and not rethrown.
        /// </summary>
        public void MoveConsoleFolderItem(WqlConnectionManager connection, string itemObjectID, int objectType, int sourceContainerID, int destinationContainerID)
        {
            try
            {
                Dictionary<string, object> inParams = new Dictionary<string, object>();

                // set the method parameters
                inParams.Add("InstanceKeys", new string[] { itemObjectID });
                inParams.Add("ContainerNodeID", sourceContainerID);
                inParams.Add("TargetContainerNodeID", destinationContainerID);
                inParams.Add("ObjectType", objectType);
                connection.ExecuteMethod("SMS_ObjectContainerItem", "MoveMembers", inParams);


            }
            catch (SmsException ex)
            {
                LogToWindow("Failed to move folder item. Error: " + ex.Message);
            }
        }


        /// <summary>
        /// Returns the ID of the folder with this name and object type, creating the folder under
        /// parentNodeID when none exists. The lookup ignores the parent, so a folder with the same
        /// name anywhere counts as existing. Returns 0 when an SmsException occurs.
        /// </summary>
        public int CheckCreateConsoleFolder(WqlConnectionManager connection, string name, int objectType, int parentNodeID)
        {
            Boolean bExists = false;
            int folderTargetNumber = 0;
            try
            {
                IResultObject ro = connection.QueryProcessor.ExecuteQuery("Select * from SMS_ObjectContainerNode where ObjectType='" + objectType + "' AND Name='" + EscapeWql(name) + "'");
                foreach (IResultObject searchObject in ro)
                {
                    if (searchObject != null)
                    {
                        
                        // If several folders share the name, the last row's ID is returned.
                        folderTargetNumber = searchObject["ContainerNodeID"].IntegerValue;
                        LogToWindow("Folder Found ID: " + folderTargetNumber);
                        bExists = true;


                    }

                }

                if (!bExists)  //Create the folder
                {

                    folderTargetNumber = CreateConsoleFolder(connection, name, objectType, parentNodeID);
                    LogToWindow("Folder doesnt exist (" + name + ")- Creating Now: NodeID=" + folderTargetNumber);
                }
                else
                { LogToWindow("Folder already exists - " + name); }
            }
            catch (SmsException ex)
            {
                LogToWindow("Failed Check / Create Folder. Error: " + ex.Message);
            }

            return folderTargetNumber;



        }

        /// <summary>
        /// Creates a console folder and returns its new ContainerNodeID, or 0 when an SmsException
        /// occurs.
        /// </summary>
        public int CreateConsoleFolder(WqlConnectionManager connection, string name, int objectType, int parentNodeID)
        {
            int folderID = 0;
            try
            {
                IResultObject instance = connection.CreateInstance("SMS_ObjectContainerNode");
                instance["Name"].StringValue = name;
                instance["ObjectType"].IntegerValue = objectType;
                instance["ParentContainerNodeID"].IntegerValue = parentNodeID;

                instance.Put();
                // Get reloads the saved instance so that the ContainerNodeID assigned by the
                // provider on Put can be read.
                instance.Get();

                folderID = instance["ContainerNodeID"].IntegerValue;


            }
            catch (SmsException ex)
            {
                LogToWindow("Failed to create folder. Error: " + ex.Message);
            }
            return folderID;
        }



        /// <summary>
        /// Despite its name, this handler only connects and then finds or creates a root folder
        /// called "Appfolder" under object type 5001.
        /// </summary>
        private void FindDistributionPoints(object sender, RoutedEventArgs e)
        {


            //Connect
            WqlConnectionManager WMIConnection = Connect(textBoxSiteServer.Text, textBoxUserName.Text, passwordBox1.Password);

            if (WMIConnection == null)
            {                
                LogToWindow("Connection to Server failed");
            }
            else
            {
                //Experimental
                CheckCreateConsoleFolder(WMIConnection, "Appfolder", 5001, 0);
            }

         }


        private void BrowseXML_Click(object sender, RoutedEventArgs e)
        {
            var sd = new OpenFileDialog();
            sd.DefaultExt = ".txt";
            // The filter pattern is the file name itself, so the dialog lists only files named
            // Install.xml.
            sd.Filter = "Launcher XML File (*.xml) |Install.xml";


            // Get the selected file name and display in a TextBox
            if (sd.ShowDialog() == true)
            {
                // Open document
                string filename = sd.FileName;

                textBoxLauncherLocation.Text = filename;
                LogToWindow("Loaded XML " + filename);
                // Parsing follows immediately, so the form and the dependency list reflect the
                // chosen file before any upload.
                ParseInstallXML(filename);



            }


        }


        /// <summary>
        /// Appends a line made of a newline, the current local time, four spaces and the message,
        /// then scrolls to the end. The whole text is reassigned each time, and it touches a WPF
        /// control, so it must run on the UI thread.
        /// </summary>
        void LogToWindow(string Message)
        {

            textBoxLogResults.Text = textBoxLogResults.Text + System.Environment.NewLine + System.DateTime.Now + "    " + Message;
            textBoxLogResults.ScrollToEnd();

        }


        /// <summary>
        /// Creates a collection when none with this name and type exists, and returns its new
        /// CollectionID. When one already exists, it returns an empty string and changes nothing. A
        /// new collection is limited to limitToCollectionID, gets one direct membership rule for
        /// resourceID, and is refreshed. An SmsException is logged and rethrown.
        /// </summary>
        public string CreateCollection(WqlConnectionManager connection, string newCollectionName, string newCollectionComment,
            bool ownedByThisSite, string resourceClassName, int resourceID, string limitToCollectionID, int CollectionType)
        {
            string CollectionID = "";

            try
            {
                Boolean bExists = false;

                IResultObject ro = connection.QueryProcessor.ExecuteQuery("Select * from SMS_Collection where Name='" + EscapeWql(newCollectionName) + "' and CollectionType ='" + CollectionType + "'");


                foreach (IResultObject searchObject in ro)
                {
                    // Any matching row counts as existing; the rows' contents are not read.
                    bExists = true;
                }

                if (!bExists)
                {

                    // create new collection
                    IResultObject newCollection = connection.CreateInstance("SMS_Collection");
                    newCollection["Name"].StringValue = newCollectionName;
                    newCollection["Comment"].StringValue = newCollectionComment;
                    newCollection["CollectionType"].IntegerValue = CollectionType;
                    newCollection["OwnedByThisSite"].BooleanValue = ownedByThisSite;
                    newCollection["LimitToCollectionID"].StringValue = limitToCollectionID;
                    newCollection.Put();
                    // Reloads the saved instance so that the CollectionID assigned on Put can be
                    // read.
                    newCollection.Get();
                    CollectionID = newCollection["CollectionID"].StringValue;

                    // create membership rule
                    IResultObject ruleDevice = connection.CreateInstance("SMS_CollectionRuleDirect");
                    ruleDevice["ResourceClassName"].StringValue = resourceClassName;
                    // Callers in this window always pass resource ID 2 with either SMS_R_System or
                    // SMS_R_UserGroup.
                    ruleDevice["ResourceID"].IntegerValue = resourceID;

                    // add rule to collection
                    Dictionary<string, object> inParams = new Dictionary<string, object>();
                    inParams.Add("collectionRule", ruleDevice);
                    // The rule is added through a method on the collection that has already been
                    // saved, so it comes after Put and Get.
                    newCollection.ExecuteMethod("AddMembershipRule", inParams);

                    // do full membership evaluation
                    Dictionary<string, object> methodParams = new Dictionary<string, object>();
                    methodParams.Add("IncludeSubCollections", false);
                    // Asks for membership to be evaluated for this collection alone, without its
                    // subcollections.
                    newCollection.ExecuteMethod("RequestRefresh", methodParams);

                    LogToWindow("Created collection" + newCollectionName);
                }
                else
                {
                    LogToWindow("Collection already exists = " + newCollectionName);
                }

                return CollectionID;
            }
            catch (SmsException ex)
            {
                LogToWindow("Failed to create collection. Error: " + ex.Message);
                throw;
            }

        }

        /// <summary>
        /// Each checkbox pair enables or disables its collection name box. CreateApplication reads
        /// the checkbox state, not the box's enabled state.
        /// </summary>
        private void checkBoxUserMandatory_Checked(object sender, RoutedEventArgs e)
        {
            textBoxCollectionUserRequired.IsEnabled = true;
        }

        private void checkBoxUserMandatory_UnChecked(object sender, RoutedEventArgs e)
        {
            textBoxCollectionUserRequired.IsEnabled = false;
        }

        private void checkBoxUserAvailable_Checked(object sender, RoutedEventArgs e)
        {
            textBoxCollectionUserAvailable.IsEnabled = true;
        }

        private void checkBoxUserAvailable_UnChecked(object sender, RoutedEventArgs e)
        { 
            textBoxCollectionUserAvailable.IsEnabled = false;
        }

        private void checkBoxMachineMandatory_Checked(object sender, RoutedEventArgs e)
        {
            textBoxCollectionMachineRequired.IsEnabled = true;
        }

        private void checkBoxMachineMandatory_UnChecked(object sender, RoutedEventArgs e)
        {
            textBoxCollectionMachineRequired.IsEnabled = false;

        }

        private void checkBoxMachineAvailable_Checked(object sender, RoutedEventArgs e)
        {
            textBoxCollectionMachineAvailable.IsEnabled = true;
        }

        private void checkBoxMachineAvailable_UnChecked(object sender, RoutedEventArgs e)
        {
            textBoxCollectionMachineAvailable.IsEnabled = false;
        }

        private void MenuSettings_Click(object sender, RoutedEventArgs e)
        {
            // Create new instance of Settings Window and Open up
            WindowsSettings wSet = new WindowsSettings();            
            // Opened without blocking. Settings changed there are read the next time
            // ParseInstallXML or CreateApplication runs.
            wSet.Show();

        }

        private void MenuAbout_Click(object sender, RoutedEventArgs e)
        {
            AboutWindow aBout = new AboutWindow();
            // ShowDialog blocks this window until the About window closes.
            aBout.ShowDialog();
        }


        /// <summary>
        /// Logs server name, role name and site code for every SMS_SystemResourceList row. The
        /// query has no filter, so siteCode appears only in the heading. An SmsException is logged
        /// and rethrown.
        /// </summary>
        public void ListDistributionPointsForSite(WqlConnectionManager connection, string siteCode)
        {
            try
            {
                // list the instances of DistributionPoint (DP) assigned for this site
                string query = "SELECT * FROM SMS_SystemResourceList";
                IResultObject dpInstances = connection.QueryProcessor.ExecuteQuery(query);
                LogToWindow("List of distribution points for site: " + siteCode);
                LogToWindow("--------------------------------------------");
                foreach (IResultObject instance in dpInstances)
                {

                    LogToWindow(instance["ServerName"].StringValue + " " +
                        instance["RoleName"].StringValue + " " +
                        instance["SiteCode"].StringValue);
                }
            }
            catch (SmsException ex)
            {
                LogToWindow("Failed to list distribution points. Error: " + ex.Message);
                throw;
            }
        }

        private void MenuHelp_Click(object sender, System.EventArgs e)
        {
            // The relative file name is resolved against the process's current working directory
            // and opened with its associated viewer.
            System.Diagnostics.Process.Start("ApplicationLoaderHelp.chm");
           
            
        }

       
    }

}
