// Stand-in for the Configuration Manager console's SDK (the application object model and its
// serializer): only the types and members that the program calls, holding what it sets.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.ConfigurationManagement.DesiredConfigurationManagement;
using Microsoft.SystemsManagementServer.DesiredConfigurationManagement.Rules;

namespace Microsoft.ConfigurationManagement.ApplicationManagement
{
    /// <summary>A new application takes DefaultScope as its scope, a unique name and version 1.</summary>
    public class Application
    {
        public Application()
        {
            Scope = DefaultScope;
            Name = "Application_" + Guid.NewGuid().ToString("D");
            Version = 1;
            DisplayInfo = new AppDisplayInfoCollection();
            DeploymentTypes = new DeploymentTypeCollection(this);
        }

        public static string DefaultScope { get; set; }

        public string Scope { get; set; }
        public string Name { get; set; }
        public int? Version { get; set; }
        public string Id { get { return Scope + "/" + Name; } }
        public string Title { get; set; }
        public string SoftwareVersion { get; set; }
        public string Publisher { get; set; }
        public AppDisplayInfoCollection DisplayInfo { get; }
        public DeploymentTypeCollection DeploymentTypes { get; }

        public void Validate()
        {
            if (string.IsNullOrEmpty(Title))
                throw new InvalidOperationException("The application has no title.");
            if (DeploymentTypes.Count == 0)
                throw new InvalidOperationException("The application " + Title + " has no deployment type.");
        }
    }

    public class AppDisplayInfo
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public string Language { get; set; }
    }

    public class AppDisplayInfoCollection : CustomCollection<AppDisplayInfo>
    {
        public string DefaultLanguage { get; set; }
    }

    /// <summary>Holds the deployment types of one application and ties each one to it.</summary>
    public class DeploymentTypeCollection : CustomCollection<DeploymentType>
    {
        private readonly Application application;

        internal DeploymentTypeCollection(Application application)
        {
            this.application = application;
        }

        protected override void InsertItem(int index, DeploymentType item)
        {
            item.Application = application;
            base.InsertItem(index, item);
        }
    }

    /// <summary>A new deployment type takes Application.DefaultScope as its scope, a unique name and version 1.</summary>
    public class DeploymentType
    {
        public DeploymentType(ScriptInstaller installer, string deploymentTechnology, string hostingTechnology)
        {
            Installer = installer;
            DeploymentTechnology = deploymentTechnology;
            HostingTechnology = hostingTechnology;
            Scope = Application.DefaultScope;
            Name = "DeploymentType_" + Guid.NewGuid().ToString("D");
            Version = 1;
            Dependencies = new CustomCollection<DeploymentTypeRule>();
        }

        public ScriptInstaller Installer { get; }
        public string DeploymentTechnology { get; }
        public string HostingTechnology { get; }
        public Application Application { get; internal set; }
        public string Scope { get; set; }
        public string Name { get; set; }
        public int? Version { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; }
        public CustomCollection<DeploymentTypeRule> Dependencies { get; }
    }

    public enum DetectionMethod { Script, Enhanced }

    public enum ScriptLanguage { Vbscript }

    public class Script
    {
        public string Text { get; set; }
        public string Language { get; set; }
    }

    public class ScriptInstaller
    {
        public ScriptInstaller()
        {
            Contents = new CustomCollection<Content>();
        }

        public string InstallCommandLine { get; set; }
        public string UninstallCommandLine { get; set; }
        public Script DetectionScript { get; set; }
        public CustomCollection<Content> Contents { get; }
        public ContentRef InstallContent { get; set; }
        public DetectionMethod DetectionMethod { get; set; }
        public EnhancedDetectionMethod EnhancedDetectionMethod { get; set; }
    }

    public class EnhancedDetectionMethod
    {
        public EnhancedDetectionMethod()
        {
            Settings = new CustomCollection<FileOrFolder>();
        }

        public CustomCollection<FileOrFolder> Settings { get; }
        public Rule Rule { get; set; }
    }

    /// <summary>The files of a content folder, as paths relative to that folder.</summary>
    public class Content
    {
        internal Content(string location, string[] files)
        {
            Location = location;
            Files = files;
        }

        public string Location { get; }
        public string[] Files { get; }
    }

    public class ContentRef
    {
        public ContentRef(Content content)
        {
            Content = content;
        }

        public Content Content { get; }
    }

    public static class ContentImporter
    {
        /// <summary>Lists the files of the folder and its subfolders; null when there are none.</summary>
        public static Content CreateContentFromFolder(string folder)
        {
            string root = folder.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string[] files = Directory.GetFiles(folder, "*", SearchOption.AllDirectories)
                .Select(file => file.Substring(root.Length)).ToArray();
            return files.Length == 0 ? null : new Content(folder, files);
        }
    }
}

namespace Microsoft.ConfigurationManagement.ApplicationManagement.Serialization
{
    /// <summary>
    /// Writes an application as XML and reads it back: its title, scope, name, version and software
    /// version, and each deployment type's technologies, title, scope, name and version.
    /// </summary>
    public static class SccmSerializer
    {
        /// <summary>
        /// Only the attributes below are written, so display info, publisher, descriptions, the
        /// enabled flag and each installer's command lines, detection method and content are left
        /// out of the XML, unlike the SDK's serializer, which writes all of the application model
        /// into it.
        /// </summary>
        public static string SerializeToString(Application application)
        {
            return new XElement("Application",
                Attribute("Title", application.Title), Attribute("Scope", application.Scope),
                Attribute("Name", application.Name), Attribute("Version", application.Version),
                Attribute("SoftwareVersion", application.SoftwareVersion),
                application.DeploymentTypes.Select(deploymentType => new XElement("DeploymentType",
                    Attribute("Technology", deploymentType.DeploymentTechnology),
                    Attribute("HostingTechnology", deploymentType.HostingTechnology),
                    Attribute("Title", deploymentType.Title), Attribute("Scope", deploymentType.Scope),
                    Attribute("Name", deploymentType.Name), Attribute("Version", deploymentType.Version)))).ToString();
        }

        /// <summary>Reads what SerializeToString writes; with validate, the result must pass Application.Validate.</summary>
        public static Application DeserializeFromString(string xml, bool validate)
        {
            XElement element = XElement.Parse(xml);
            Application application = new Application
            {
                Title = (string)element.Attribute("Title"),
                Scope = (string)element.Attribute("Scope"),
                Name = (string)element.Attribute("Name"),
                Version = (int?)element.Attribute("Version"),
                SoftwareVersion = (string)element.Attribute("SoftwareVersion"),
            };
            foreach (XElement type in element.Elements("DeploymentType"))
            {
                // Each deployment type read back is given a null installer, so its Installer is
                // null after a round trip through this stub, while the SDK restores the installer
                // from the XML.
                application.DeploymentTypes.Add(new DeploymentType(null, (string)type.Attribute("Technology"), (string)type.Attribute("HostingTechnology"))
                {
                    Title = (string)type.Attribute("Title"),
                    Scope = (string)type.Attribute("Scope"),
                    Name = (string)type.Attribute("Name"),
                    Version = (int?)type.Attribute("Version"),
                });
            }
            if (validate)
                application.Validate();
            return application;
        }

        private static XAttribute Attribute(string name, object value)
        {
            return value == null ? null : new XAttribute(name, value);
        }
    }
}
