/*
 * Declares HTTP output-cache settings, typed with the System.Web cacheability and revalidation
 * enums, but implements none of them; callers adjust caching through this type while a derived
 * class decides how each call takes effect, and the protected constructor means only subclasses
 * can create instances.
 */
using System;
using System.Web;

namespace Gizmox.WebGUI.Hosting
{
	// Methods for controlling HTTP output caching

	public abstract class HostCachePolicy
	{
		// Methods

		public abstract void AppendCacheExtension(string extension);
		/// <summary>
		/// Every member is abstract, so a concrete subclass must override all of them, including
		/// both SetCacheability overloads.
		/// </summary>
		public abstract void SetAllowResponseInBrowserHistory(bool allow);
		public abstract void SetCacheability(HttpCacheability cacheability);
		public abstract void SetCacheability(HttpCacheability cacheability, string field);
		public abstract void SetETag(string etag);
		/// <summary>
		/// The FromFileDependencies variants take no arguments, so any dependency data they use
		/// must come from the subclass's own state.
		/// </summary>
		public abstract void SetETagFromFileDependencies();
		public abstract void SetExpires(DateTime date);
		public abstract void SetLastModified(DateTime date);
		public abstract void SetLastModifiedFromFileDependencies();
		public abstract void SetMaxAge(TimeSpan delta);
		public abstract void SetNoServerCaching();
		public abstract void SetNoStore();
		public abstract void SetNoTransforms();
		public abstract void SetOmitVaryStar(bool omit);
		public abstract void SetProxyMaxAge(TimeSpan delta);
		public abstract void SetRevalidation(HttpCacheRevalidation revalidation);
		public abstract void SetSlidingExpiration(bool slide);
		public abstract void SetValidUntilExpires(bool validUntilExpires);
		public abstract void SetVaryByCustom(string custom);

		// Protected constructors

		protected HostCachePolicy()
		{
		}
	}
}
