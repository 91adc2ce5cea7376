namespace App
{
    using System;
    using System.Collections.Specialized;
    using System.IO;

    /// <summary>
    /// Client request class
    /// </summary>
    internal abstract class RequestBase
    {
        /// <summary>
        /// Headers container
        /// </summary>
        private HeaderCollection headers;

        /// <summary>
        /// Initializes a new instance of the <see cref="RequestBase"/> class.
        /// </summary>
        protected RequestBase()
        {
        }

		/// <summary>
		/// Gets the Url.
		/// </summary>
		public abstract Uri Url  { get; }

		/// <summary>
		/// Gets the Http request method.
		/// </summary>
		public abstract string Method { get; }

		/// <summary>
		/// Gets the query string params.
		/// </summary>
        public abstract NameValueCollection QueryString { get; }

        /// <summary>
        /// Gets the user agent string
        /// </summary>
        public abstract string UserAgent { get; }

        /// <summary>
        /// Gets the Input stream.
        /// </summary>
        public abstract Stream InputStream { get; }

        /// <summary>
        /// Gets the request raw URL.
        /// </summary>
        public abstract string RawUrl { get; }

        /// <summary>
		/// Create the User Cookies.
		/// </summary>
		/// <returns>Cookies client requests</returns>
        public abstract RequestCookies CreateCookies();

        /// <summary>
        /// Creates the headers.
        /// </summary>
        /// <returns>Returns the client request headers</returns>
        protected abstract HeaderCollection CreateHeaders();

        /// <summary>
        /// Gets the request headers.
        /// </summary>
        public HeaderCollection Headers
		{
			get
			{
				// Headers are built on first access and then cached, so any later header change is
				// not seen unless the derived collection reflects it itself.
				if (this.headers == null)
				{
					// If CreateHeaders returns null, the field stays null and it is called again
					// on the next read.
					this.headers = this.CreateHeaders();
				}

				return this.headers;
			}

		}
	}
}
