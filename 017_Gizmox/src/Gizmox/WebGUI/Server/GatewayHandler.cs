/*
 * Resolves a page name such as "Ns.Type.Method" to a public static method of a type implementing
 * IStaticGateway. It calls the method with two values from the request path and query string and
 * writes the result as JSON; a name that doesn't resolve gives a 404.
 */
using System;
using System.Web;
using System.Web.Compilation;
using System.Web.Script.Serialization;
using System.Reflection;
using Gizmox.WebGUI.Common.Interfaces;

namespace Gizmox.WebGUI.Server
{
    /// <summary>
    /// Answers a static gateway's request ("&lt;Type&gt;.&lt;Method&gt;.wgx/&lt;name&gt;/&lt;value&gt;?render=&lt;n&gt;"):
    /// calls the gateway type's public static method with the path parameter's value and the
    /// render value, each converted to its parameter's type, and writes its result as JSON.
    /// </summary>
    public class GatewayHandler : IHttpHandler
    {
        #region Members

        private Context mobjContext;

        #endregion

        #region Ctor

        public GatewayHandler(Context objContext)
        {
            mobjContext = objContext;
        }

        #endregion

        #region Methods

        public bool IsReusable
        {
            get { return false; }
        }

        public void ProcessRequest(HttpContext objHttpContext)
        {
            string strPage = mobjContext.Request.Page;
            // Splitting at the last dot, "Ns.Shop.GetItem" gives the type "Ns.Shop" and the method
            // "GetItem". With no dot the type stays null, IsAssignableFrom(null) is false, and the
            // request ends in the 404 below.
            int intIndex = strPage.LastIndexOf('.');
            Type objType = intIndex < 0 ? null : BuildManager.GetType(strPage.Substring(0, intIndex), false);
            MethodInfo objMethod = typeof(IStaticGateway).IsAssignableFrom(objType) ? objType.GetMethod(strPage.Substring(intIndex + 1), BindingFlags.Public | BindingFlags.Static) : null;
            if (objMethod == null)
            {
                throw new HttpException(404, "No gateway method " + strPage);
            }
            // PathInfo "/id/42" splits into "", "id" and "42", so index 2 is the value. The
            // method's first two parameters receive this value and render, by position.
            object[] arrValues = { objHttpContext.Request.PathInfo.Split('/')[2], objHttpContext.Request.QueryString["render"] };
            ParameterInfo[] arrParameters = objMethod.GetParameters();
            for (int intValue = 0; intValue < arrValues.Length; intValue++)
            {
                // ChangeType turns each string into its parameter's type, e.g. "42" into int 42.
                arrValues[intValue] = Convert.ChangeType(arrValues[intValue], arrParameters[intValue].ParameterType);
            }
            objHttpContext.Response.ContentType = "application/json";
            objHttpContext.Response.Write(new JavaScriptSerializer().Serialize(objMethod.Invoke(null, arrValues)));
        }

        #endregion
    }
}
