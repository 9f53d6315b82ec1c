using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace velneNex.Umbrella.Presentation.Navigation
{
    /// <summary>
    /// A helper to create navigation uri
    /// </summary>
    public class NavigationHelper
    {
        /// <summary>
        /// The target is placed right after a leading slash, so it is a page name, not a full path,
        /// and the resulting address is relative.
        /// </summary>
        private const string URI_WITHOUTPARAMETERS = @"/{0}";
        private const string URI_WITHPARAMETERS = @"/{0}?{1}";
        private const string URI_PARAMETERS = @"{0}={1}";

        /// <summary>
        /// Created the navigation uri given the target
        /// </summary>
        /// <param name="target">Name of the view to navigate</param>
        /// <returns>Uri</returns>
        public static Uri GetNavigationUri(string target)
        {
            // The explicit cast to string picks the overload with a fragment, with no fragment and
            // no parameters.
            return GetNavigationUri(target, (string)null, new Tuple<string, string>[0]);
        }

        /// <summary>
        /// Created the navigation uri given parameters
        /// </summary>
        /// <param name="target">Name of the view to navigate</param>
        /// <param name="parameters">List of parameters</param>
        /// <returns>Uri</returns>
        public static Uri GetNavigationUri(string target, params Tuple<string, string>[] parameters)
        {
            return GetNavigationUri(target, null, parameters);
        }

        /// <summary>
        /// Created the navigation uri given parameters
        /// </summary>
        /// <typeparam name="TPage">Type of the view to navigate</typeparam>
        /// <returns>Uri</returns>
        public static Uri GetNavigationUri<TPage>()
        {
            return GetNavigationUri(GetName<TPage>(), (string)null, new Tuple<string, string>[0]);
        }

        /// <summary>
        /// Created the navigation uri given parameters
        /// </summary>
        /// <typeparam name="TPage">Type of the view to navigate</typeparam>
        /// <param name="parameters">List of parameters</param>
        /// <returns>Uri</returns>
        public static Uri GetNavigationUri<TPage>(params Tuple<string, string>[] parameters)
        {
            return GetNavigationUri(GetName<TPage>(), null, parameters);
        }

        /// <summary>
        /// Created the navigation uri given parameters
        /// </summary>
        /// <typeparam name="TPage">Type of the view to navigate</typeparam>
        /// <param name="fragment">The fragment</param>
        /// <param name="parameters">List of parameters</param>
        /// <returns>Uri</returns>
        public static Uri GetNavigationUri<TPage>(string fragment, params Tuple<string, string>[] parameters)
        {
            return GetNavigationUri(GetName<TPage>(), fragment, parameters);
        }

        private static string GetName<TPage>()
        {
            // Only the short type name is used, without namespace. With no parameters, a page type
            // named MainPage gives "/MainPage".
            return typeof(TPage).GetTypeInfo().Name;
        }

        /// <summary>
        /// Created the navigation uri given parameters
        /// </summary>
        /// <param name="target">Name of the view to navigate</param>
        /// <param name="fragment">Fragment to go to</param>
        /// <param name="parameters">List of parameters</param>
        /// <returns>Uri</returns>
        public static Uri GetNavigationUri(string target, string fragment, params Tuple<string, string>[] parameters)
        {
            // Despite the name, this is true for one or more parameters; with none, no "?" is
            // written.
            bool moreThanOneParam = parameters.Any();
            var strParameters = parameters.ToList();

            // Each pair becomes key=value joined by "&". Only the value is escaped; keys go in as
            // given. A null value becomes empty, so ("id", null) gives "/Page?id=".
            var uri = moreThanOneParam
                          ? string.Format(
                              CultureInfo.InvariantCulture,
                              URI_WITHPARAMETERS, target,
                              string.Join("&", strParameters.Select(navParam =>
                                                                    string.Format(CultureInfo.InvariantCulture, URI_PARAMETERS, navParam.T,
                                                                                  Uri.EscapeUriString((navParam.U ?? string.Empty)))).ToArray()))
                          : string.Format(CultureInfo.InvariantCulture, URI_WITHOUTPARAMETERS, target);

            if (!string.IsNullOrEmpty(fragment))
            {
                // The fragment is appended as given after "#", after any query.
                uri = uri + "#" + fragment;
            }

            return new Uri(uri, UriKind.Relative);
        }

        /// <summary>
        /// Created the navigation uri given parameters
        /// </summary>
        /// <param name="target">Name of the view to navigate</param>
        /// <param name="fragment">Fragment to go to</param>
        /// <param name="parameters">List of parameters</param>
        /// <returns>Uri</returns>
        public static Uri GetEscapedNavigationUri(string target, string fragment, params Tuple<string, string>[] parameters)
        {
            bool moreThanOneParam = parameters.Any();
            var strParameters = parameters.ToList();

            var uri = moreThanOneParam
                          ? string.Format(
                              CultureInfo.InvariantCulture,
                              URI_WITHPARAMETERS, target,
                              string.Join("&", strParameters.Select(navParam =>
                                                                    string.Format(CultureInfo.InvariantCulture, URI_PARAMETERS, navParam.T,
                                                                                  Uri.EscapeDataString((navParam.U ?? string.Empty)))).ToArray()))
                          : string.Format(CultureInfo.InvariantCulture, URI_WITHOUTPARAMETERS, target);

            if (!string.IsNullOrEmpty(fragment))
            {
                uri = uri + "#" + fragment;
            }

            return new Uri(uri, UriKind.Relative);
        }
    }
}
