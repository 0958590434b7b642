// Stand-in for the host program's controller connection: its configuration holds the attribute
// values that its caller puts in and answers for them as the controller would.
namespace RobotStudio.Services.RobApi
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Threading.Tasks;

    public class RobControllerConnection
    {
        public RobControllerConfiguration Configuration { get; } = new RobControllerConfiguration();
    }

    public class RobControllerConfiguration
    {
        readonly Dictionary<(string, string, string, string), object> attributeValues = new Dictionary<(string, string, string, string), object>();

        public void SetAttributeValue(string domain, string type, string instance, string attribute, object value)
        {
            attributeValues[(domain, type, instance, attribute)] = value;
        }

        /// <summary>
        /// Answers with the held value as T, or with the given default where none is held.
        /// </summary>
        public Task<T> TryGetAttributeValue<T>(string domain, string type, string instance, string attribute, T defaultValue)
        {
            return Task.FromResult(attributeValues.TryGetValue((domain, type, instance, attribute), out object value)
                ? (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture)
                : defaultValue);
        }
    }
}
