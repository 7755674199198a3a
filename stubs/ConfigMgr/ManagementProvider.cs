// Stand-in for the Configuration Manager console's SDK (the SMS Provider client) and for the SMS
// Provider itself: a plain in-memory site for each server name in the process, so that every
// connection to one server sees the same objects. No site server is reached.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.ConfigurationManagement.ManagementProvider.WqlQueryEngine;

namespace Microsoft.ConfigurationManagement.ManagementProvider
{
    /// <summary>An instance of a provider class, or the rows of a query when enumerated.</summary>
    public interface IResultObject : IEnumerable
    {
        ResultProperty this[string propertyName] { get; }
        Dictionary<string, string> PropertyList { get; }
        void Put();
        void Get();
        IResultObject ExecuteMethod(string methodName, Dictionary<string, object> methodParameters);
    }

    /// <summary>One property of an instance, read and written in the type that the caller names.</summary>
    public sealed class ResultProperty
    {
        private readonly Dictionary<string, object> values;
        private readonly string name;

        internal ResultProperty(Dictionary<string, object> values, string name)
        {
            this.values = values;
            this.name = name;
        }

        private object Value
        {
            get
            {
                object value;
                values.TryGetValue(name, out value);
                return value;
            }
        }

        public string StringValue
        {
            get { return Convert.ToString(Value, CultureInfo.InvariantCulture); }
            set { values[name] = value; }
        }

        public int IntegerValue
        {
            get { return Convert.ToInt32(Value, CultureInfo.InvariantCulture); }
            set { values[name] = value; }
        }

        public long LongValue
        {
            get { return Convert.ToInt64(Value, CultureInfo.InvariantCulture); }
            set { values[name] = value; }
        }

        public bool BooleanValue
        {
            get { return Convert.ToBoolean(Value, CultureInfo.InvariantCulture); }
            set { values[name] = value; }
        }

        public DateTime DateTimeValue
        {
            get { return Convert.ToDateTime(Value, CultureInfo.InvariantCulture); }
            set { values[name] = value; }
        }

        public int[] IntegerArrayValue
        {
            get { return (int[])Value; }
            set { values[name] = value; }
        }
    }

    public class SmsException : Exception
    {
        public SmsException(string message) : base(message)
        {
        }
    }

    public class SmsNamedValuesDictionary : Dictionary<string, object>
    {
    }

    internal sealed class ResultObject : IResultObject
    {
        private readonly SmsSite site;
        private readonly List<IResultObject> rows;

        internal ResultObject(SmsSite site, string className, List<IResultObject> rows = null)
        {
            this.site = site;
            this.rows = rows;
            ClassName = className;
            Values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        }

        internal string ClassName { get; }
        internal Dictionary<string, object> Values { get; }

        public ResultProperty this[string propertyName]
        {
            get { return new ResultProperty(Values, propertyName); }
        }

        public Dictionary<string, string> PropertyList
        {
            get { return Values.ToDictionary(pair => pair.Key, pair => Convert.ToString(pair.Value, CultureInfo.InvariantCulture), StringComparer.OrdinalIgnoreCase); }
        }

        public void Put()
        {
            site.Put(this);
        }

        /// <summary>The stored instance is this object itself, so only an unsaved one fails.</summary>
        public void Get()
        {
            if (!site.Holds(this))
                throw new SmsException("The " + ClassName + " instance has not been saved.");
        }

        public IResultObject ExecuteMethod(string methodName, Dictionary<string, object> methodParameters)
        {
            return site.ExecuteMethod(this, methodName, methodParameters);
        }

        public IEnumerator GetEnumerator()
        {
            return (rows ?? new List<IResultObject>()).GetEnumerator();
        }
    }

    /// <summary>The objects of one site, and what the provider does with them.</summary>
    internal sealed class SmsSite
    {
        private static readonly Dictionary<string, SmsSite> sites = new Dictionary<string, SmsSite>(StringComparer.OrdinalIgnoreCase);
        private readonly List<ResultObject> instances = new List<ResultObject>();
        private int lastId;

        internal static SmsSite ForServer(string serverName)
        {
            SmsSite site;
            if (!sites.TryGetValue(serverName, out site))
                sites[serverName] = site = new SmsSite();
            return site;
        }

        /// <summary>The stored instances of a class; an SMS_Application is also an SMS_ConfigurationItem.</summary>
        internal IEnumerable<ResultObject> OfClass(string className)
        {
            return instances.Where(instance => string.Equals(instance.ClassName, className, StringComparison.OrdinalIgnoreCase)
                || (string.Equals(className, "SMS_ConfigurationItem", StringComparison.OrdinalIgnoreCase) && instance.ClassName == "SMS_Application"));
        }

        /// <summary>Compares as WQL does: ignoring case, with booleans as 1 and 0.</summary>
        internal static bool Matches(ResultObject instance, string propertyName, string value)
        {
            object stored;
            if (!instance.Values.TryGetValue(propertyName, out stored) || stored == null)
                return false;
            string text = stored is bool ? ((bool)stored ? "1" : "0") : Convert.ToString(stored, CultureInfo.InvariantCulture);
            return string.Equals(text, value, StringComparison.OrdinalIgnoreCase);
        }

        internal bool Holds(ResultObject instance)
        {
            return instances.Contains(instance);
        }

        /// <summary>Stores a new instance with the key of its class; a stored one is already up to date.</summary>
        internal void Put(ResultObject instance)
        {
            if (Holds(instance))
                return;
            int id = ++lastId;
            if (instance.ClassName == "SMS_Collection")
                instance.Values["CollectionID"] = "COL" + id.ToString("D5", CultureInfo.InvariantCulture);
            else if (instance.ClassName == "SMS_ObjectContainerNode")
                instance.Values["ContainerNodeID"] = id;
            else if (instance.ClassName == "SMS_Application")
                instance.Values["CI_ID"] = id;
            instances.Add(instance);
        }

        /// <summary>Finds a stored instance by a path of the form Class.Key=value.</summary>
        internal IResultObject GetInstance(string objectPath)
        {
            Match path = Regex.Match(objectPath, @"^(\w+)\.(\w+)=[""']?(.*?)[""']?$");
            ResultObject found = path.Success
                ? OfClass(path.Groups[1].Value).FirstOrDefault(instance => Matches(instance, path.Groups[2].Value, path.Groups[3].Value))
                : null;
            if (found == null)
                throw new SmsException("Not found: " + objectPath);
            return found;
        }

        /// <summary>MoveMembers puts each item in its target folder, or moves it there from another one.</summary>
        internal IResultObject ExecuteMethod(string className, string methodName, Dictionary<string, object> methodParameters)
        {
            if (className != "SMS_ObjectContainerItem" || methodName != "MoveMembers")
                throw new SmsException("Unknown method " + className + "." + methodName);
            // The source folder of a move is never read; an item is found by its key and object
            // type alone, wherever it is stored, whereas the provider's MoveMembers also takes the
            // folder that the items are moved from.
            int objectType = Convert.ToInt32(methodParameters["ObjectType"], CultureInfo.InvariantCulture);
            foreach (string key in (string[])methodParameters["InstanceKeys"])
            {
                ResultObject item = OfClass(className).FirstOrDefault(stored => Matches(stored, "InstanceKey", key)
                    && Matches(stored, "ObjectType", objectType.ToString(CultureInfo.InvariantCulture))) ?? new ResultObject(this, className);
                item.Values["InstanceKey"] = key;
                item.Values["ObjectType"] = objectType;
                item.Values["ContainerNodeID"] = methodParameters["TargetContainerNodeID"];
                Put(item);
            }
            return ReturnValue(0);
        }

        /// <summary>AddMembershipRule adds the rule to the collection's rules; RequestRefresh records the request time.</summary>
        internal IResultObject ExecuteMethod(ResultObject instance, string methodName, Dictionary<string, object> methodParameters)
        {
            // RequestRefresh below only stamps a time: no membership is evaluated, so a
            // collection's members never change here, while the provider has the site evaluate the
            // collection's rules.
            if (methodName == "AddMembershipRule")
            {
                object rules;
                if (!instance.Values.TryGetValue("CollectionRules", out rules))
                    instance.Values["CollectionRules"] = rules = new List<IResultObject>();
                ((List<IResultObject>)rules).Add((IResultObject)methodParameters["collectionRule"]);
            }
            else if (methodName == "RequestRefresh")
                instance.Values["LastRefreshRequestTime"] = DateTime.Now;
            else
                throw new SmsException("Unknown method " + instance.ClassName + "." + methodName);
            return ReturnValue(0);
        }

        private IResultObject ReturnValue(int value)
        {
            ResultObject result = new ResultObject(this, "__PARAMETERS");
            result.Values["ReturnValue"] = value;
            return result;
        }
    }
}

namespace Microsoft.ConfigurationManagement.ManagementProvider.WqlQueryEngine
{
    public class WqlConnectionManager
    {
        /// <summary>
        /// The named values are ignored by this stub; the SDK sends them to the provider as context
        /// with its calls.
        /// </summary>
        public WqlConnectionManager(SmsNamedValuesDictionary namedValues)
        {
        }

        internal SmsSite Site { get; private set; }
        public QueryProcessor QueryProcessor { get; private set; }

        public void Connect(string serverName)
        {
            Connect(serverName, null, null);
        }

        /// <summary>Binds to the site of the server; the stand-in takes any credentials.</summary>
        public void Connect(string serverName, string userName, string password)
        {
            if (string.IsNullOrEmpty(serverName))
                throw new SmsException("No site server was given.");
            Site = SmsSite.ForServer(serverName);
            QueryProcessor = new QueryProcessor(Site);
        }

        public IResultObject CreateInstance(string className)
        {
            return new ResultObject(Site, className);
        }

        public IResultObject GetInstance(string objectPath)
        {
            return Site.GetInstance(objectPath);
        }

        public IResultObject ExecuteMethod(string className, string methodName, Dictionary<string, object> methodParameters)
        {
            return Site.ExecuteMethod(className, methodName, methodParameters);
        }
    }

    /// <summary>
    /// Answers select * and select count(*) from one class, with a where-clause of property='value'
    /// or property=number terms joined by AND.
    /// </summary>
    public class QueryProcessor
    {
        private static readonly Regex Select = new Regex(@"^\s*select\s+(\*|count\(\*\))\s+from\s+(\w+)(?:\s+where\s+(.*?))?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex Term = new Regex(@"\G\s*(\w+)\s*=\s*(?:'((?:[^'\\]|\\.)*)'|(-?\d+))\s*(?:\band\b(?=.)|$)",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private readonly SmsSite site;

        internal QueryProcessor(SmsSite site)
        {
            this.site = site;
        }

        public IResultObject ExecuteQuery(string query)
        {
            Match select = Select.Match(query);
            if (!select.Success)
                throw new SmsException("Unsupported query: " + query);
            string className = select.Groups[2].Value;
            string where = select.Groups[3].Value;
            IEnumerable<ResultObject> found = site.OfClass(className);
            for (int position = 0; position < where.Length; )
            {
                Match term = Term.Match(where, position);
                if (!term.Success)
                    throw new SmsException("Unsupported query: " + query);
                string propertyName = term.Groups[1].Value;
                string value = term.Groups[2].Success ? Regex.Replace(term.Groups[2].Value, @"\\(.)", "$1") : term.Groups[3].Value;
                found = found.Where(instance => SmsSite.Matches(instance, propertyName, value));
                position += term.Length;
            }
            List<IResultObject> rows = found.Cast<IResultObject>().ToList();
            if (select.Groups[1].Value != "*")
            {
                ResultObject count = new ResultObject(site, className);
                count.Values["Count"] = rows.Count;
                rows = new List<IResultObject> { count };
            }
            return new ResultObject(site, className, rows);
        }
    }
}
