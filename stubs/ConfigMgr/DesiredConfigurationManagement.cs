// Stand-in for the Configuration Manager console's SDK (the configuration item object model): only
// the types and members that the program calls, holding what it sets.
using System;
using System.Collections.ObjectModel;
using Microsoft.ConfigurationManagement.DesiredConfigurationManagement;
using Microsoft.ConfigurationManagement.DesiredConfigurationManagement.ExpressionOperators;
using Microsoft.SystemsManagementServer.DesiredConfigurationManagement.Expressions;

namespace Microsoft.ConfigurationManagement.DesiredConfigurationManagement
{
    public class CustomCollection<T> : Collection<T>
    {
    }

    public static class Validator
    {
        public static void CheckForNull(object value, string name)
        {
            if (value == null)
                throw new ArgumentNullException(name);
        }
    }

    public enum ConfigurationItemPartType { File, Folder }

    public enum ConfigurationItemSettingMethodType { Value }

    public class LocalizableString
    {
        public LocalizableString(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public string Text { get; set; }
    }

    public class Annotation
    {
        public LocalizableString DisplayName { get; set; }
        public LocalizableString Description { get; set; }
    }

    /// <summary>A file or folder setting; without a logical name it is given a unique one.</summary>
    public class FileOrFolder
    {
        public FileOrFolder(ConfigurationItemPartType sourceType, string logicalName)
        {
            SourceType = sourceType;
            LogicalName = logicalName ?? "File_" + Guid.NewGuid().ToString("D");
        }

        public ConfigurationItemPartType SourceType { get; }
        public string LogicalName { get; }
        public string FileOrFolderName { get; set; }
        public string Path { get; set; }
        public bool Is64Bit { get; set; }
        public DataType SettingDataType { get; set; }
    }
}

namespace Microsoft.ConfigurationManagement.DesiredConfigurationManagement.ExpressionOperators
{
    public enum ExpressionOperator { And, NotEquals }
}

namespace Microsoft.SystemsManagementServer.DesiredConfigurationManagement.Expressions
{
    public enum DataType { Int64 }

    public enum DeploymentTypeDesiredState { Required }

    public abstract class ExpressionBase
    {
    }

    public class Expression : ExpressionBase
    {
        public Expression(ExpressionOperator expressionOperator, CustomCollection<ExpressionBase> operands)
        {
            Operator = expressionOperator;
            Operands = operands;
        }

        public ExpressionOperator Operator { get; }
        public CustomCollection<ExpressionBase> Operands { get; }
    }

    public class ConstantValue : ExpressionBase
    {
        public ConstantValue(string value, DataType dataType)
        {
            Value = value;
            DataType = dataType;
        }

        public string Value { get; }
        public DataType DataType { get; }
    }

    /// <summary>Points at a setting of the application with the given scope, name and version.</summary>
    public class SettingReference : ExpressionBase
    {
        public SettingReference(string applicationScope, string applicationName, int applicationVersion, string settingLogicalName,
            DataType dataType, ConfigurationItemPartType sourceType, bool userContext)
        {
            ApplicationScope = applicationScope;
            ApplicationName = applicationName;
            ApplicationVersion = applicationVersion;
            SettingLogicalName = settingLogicalName;
            DataType = dataType;
            SourceType = sourceType;
            UserContext = userContext;
        }

        public string ApplicationScope { get; }
        public string ApplicationName { get; }
        public int ApplicationVersion { get; }
        public string SettingLogicalName { get; }
        public DataType DataType { get; }
        public ConfigurationItemPartType SourceType { get; }
        public bool UserContext { get; }
        public ConfigurationItemSettingMethodType MethodType { get; set; }
    }

    /// <summary>Points at one deployment type of another application, in the desired state.</summary>
    public class DeploymentTypeIntentExpression : ExpressionBase
    {
        public DeploymentTypeIntentExpression(string applicationScope, string applicationName, int applicationVersion,
            string deploymentTypeScope, string deploymentTypeName, int deploymentTypeVersion,
            DeploymentTypeDesiredState desiredState, bool enforceDesiredState)
        {
            ApplicationScope = applicationScope;
            ApplicationName = applicationName;
            ApplicationVersion = applicationVersion;
            DeploymentTypeScope = deploymentTypeScope;
            DeploymentTypeName = deploymentTypeName;
            DeploymentTypeVersion = deploymentTypeVersion;
            DesiredState = desiredState;
            EnforceDesiredState = enforceDesiredState;
        }

        public string ApplicationScope { get; }
        public string ApplicationName { get; }
        public int ApplicationVersion { get; }
        public string DeploymentTypeScope { get; }
        public string DeploymentTypeName { get; }
        public int DeploymentTypeVersion { get; }
        public DeploymentTypeDesiredState DesiredState { get; }
        public bool EnforceDesiredState { get; }
    }

    public class DeploymentTypeExpression : ExpressionBase
    {
        public DeploymentTypeExpression(ExpressionOperator expressionOperator, CustomCollection<DeploymentTypeIntentExpression> operands)
        {
            Operator = expressionOperator;
            Operands = operands;
        }

        public ExpressionOperator Operator { get; }
        public CustomCollection<DeploymentTypeIntentExpression> Operands { get; }
    }
}

namespace Microsoft.SystemsManagementServer.DesiredConfigurationManagement.Rules
{
    /// <summary>
    /// Only None and Critical exist here, so Critical has a different number than in the SDK's
    /// enum, which also has levels such as Informational and Warning.
    /// </summary>
    public enum NoncomplianceSeverity { None, Critical }

    public class Rule
    {
        public Rule(string id, NoncomplianceSeverity severity, Annotation annotation, ExpressionBase expression)
        {
            Id = id;
            Severity = severity;
            Annotation = annotation;
            Expression = expression;
        }

        public string Id { get; }
        public NoncomplianceSeverity Severity { get; }
        public Annotation Annotation { get; }
        public ExpressionBase Expression { get; }
    }

    public class DeploymentTypeRule : Rule
    {
        public DeploymentTypeRule(string id, NoncomplianceSeverity severity, Annotation annotation, DeploymentTypeExpression expression)
            : base(id, severity, annotation, expression)
        {
        }
    }
}
