// Stand-in for the maker's Web API base (Sage.DataPortal.BaseLib.WebAPI.Extensions): request helpers, written from their callers.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Net.Http;
using System.Web.Http.Routing;

namespace Sage.DataPortal.BaseLib.WebAPI.Extensions
{
    public static class RequestExtensions
    {
        /// <summary>The service of type T from the request's dependency scope; default when none is registered.</summary>
        public static T GetService<T>(this HttpRequestMessage request)
        {
            var scope = request.GetDependencyScope();
            var service = scope?.GetService(typeof(T));
            return service is T typed ? typed : default(T);
        }

        /// <summary>The route value of that name converted to T; defaultValue when absent, empty or not convertible.</summary>
        public static T GetRouteValue<T>(this HttpRequestMessage request, string name, T defaultValue)
        {
            object value = FindRouteValue(request.GetRouteData(), name);
            if (value == null)
            {
                return defaultValue;
            }
            if (value is T typed)
            {
                return typed;
            }
            var text = Convert.ToString(value, CultureInfo.InvariantCulture);
            if (string.IsNullOrEmpty(text))
            {
                return defaultValue;
            }
            var target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            try
            {
                return (T)TypeDescriptor.GetConverter(target).ConvertFromInvariantString(text);
            }
            catch (Exception e) when (e is FormatException || e is NotSupportedException || e.InnerException is FormatException || e.InnerException is OverflowException)
            {
                return defaultValue;
            }
        }

        // Attribute routes keep their values in sub-routes of the route data.
        private static object FindRouteValue(IHttpRouteData routeData, string name)
        {
            if (routeData == null)
            {
                return null;
            }
            if (routeData.Values.TryGetValue(name, out object value) && value != null)
            {
                return value;
            }
            foreach (var subRoute in routeData.GetSubRoutes() ?? new IHttpRouteData[0])
            {
                value = FindRouteValue(subRoute, name);
                if (value != null)
                {
                    return value;
                }
            }
            return null;
        }

        public static T GetRouteValue<T>(this HttpRequestMessage request, string name)
        {
            return request.GetRouteValue(name, default(T));
        }

        /// <summary>Typed look-up in a property bag: false (and default) when the key is absent or holds another type.</summary>
        public static bool TryGetValue<T>(this IDictionary<string, object> properties, string key, out T value)
        {
            if (properties.TryGetValue(key, out object found) && found is T typed)
            {
                value = typed;
                return true;
            }
            value = default(T);
            return false;
        }
    }
}
