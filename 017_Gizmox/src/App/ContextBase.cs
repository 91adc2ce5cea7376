namespace App
{
    /// <summary>
    /// Client context class
    /// </summary>
    internal abstract class ContextBase
    {
        /// <summary>
        /// Request container
        /// </summary>
        private RequestBase request;

        /// <summary>
        /// Response container
        /// </summary>
        private ResponseBase response;

        /// <summary>
        /// Initializes a new instance of the <see cref="ContextBase"/> class.
        /// </summary>
        protected ContextBase()
        {
        }
        
        /// <summary>
        /// Gets the client request
        /// </summary>
        public RequestBase Request
        {
            get
            {
                // The request is created on first access and reused for the rest of this context's
                // life. The check is not locked, so two threads arriving at once could each create
                // one.
                if (request == null)
                {
                    // A derived class must not read Request from inside its own creation method,
                    // or the calls recurse without end.
                    request = CreateRequestContext();
                }

                return request;
            }
        }

        /// <summary>
        /// Gets the client response
        /// </summary>
        public ResponseBase Response
        {
            get
            {
                if (response == null)
                {
                    // Same create-once rule as Request; the response is built only when it is
                    // first read.
                    response = CreateResponseContext();
                }

                return response;
            }
        }

        /// <summary>
        /// Creates the request context.
        /// </summary>
        /// <returns>
        /// The client request
        /// </returns>
        protected abstract RequestBase CreateRequestContext();


        /// <summary>
        /// Creates the response context.
        /// </summary>
        /// <returns>
        /// The client response
        /// </returns>
        protected abstract ResponseBase CreateResponseContext();
    }
}
