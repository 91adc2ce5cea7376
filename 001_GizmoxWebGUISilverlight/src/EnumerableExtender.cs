using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Gizmox.WebGUI.Silverlight
{
    /// <summary>
    /// Enumeration extender
    /// </summary>
    public static class EnumerableExtender
    {
        /// <summary>
        /// Indexes of.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static int IndexOf(this IEnumerable source, object value)
        {
            // Counts every item visited, so the result is the zero-based position of the first
            // match; -1 means not found or an empty sequence.
            int enumNo = -1;
            foreach (object obj in source)
            {
                enumNo++;
                // Equals is called on the item, so a null item in the sequence throws a
                // NullReferenceException rather than being skipped.
                if (obj.Equals(value))
                {
                    return enumNo;
                }
            }

            return -1;
        }

        /// <summary>
        /// Convert items to list of wrapper type.
        /// </summary>
        /// <typeparam name="TSource">The type of the source object.</typeparam>
        /// <typeparam name="TWrapper">The type of the wrapper.</typeparam>
        /// <param name="source">The source.</param>
        public static List<TWrapper> ToListWithWrapper<TSource, TWrapper>(this IEnumerable<TSource> source)
        {
            // Builds the list at once, so every wrapper is created here rather than when the list
            // is enumerated.
            return source.Select<TSource, TWrapper>(delegate(TSource item) { return (TWrapper)CreateWrapper(item, typeof(TWrapper)); }).ToList(); 
        }

        /// <summary>
        /// Filter items using the predicate function and set them in wrapper type..
        /// </summary>
        /// <typeparam name="TSource">The type of the source.</typeparam>
        /// <typeparam name="TWrapper">The type of the wrapper.</typeparam>
        /// <param name="source">The source.</param>
        /// <param name="predicate">The predicate.</param>
        public static IEnumerable<TWrapper> WhereWithWrapper<TSource, TWrapper>(this IEnumerable<TSource> source, Func<TSource, bool> predicate)
        {
            // Deferred: wrappers are created on each enumeration, but element states still get
            // back their cached delegate through CreateWrapper.
            return source.Where(predicate).Select<TSource, TWrapper>(delegate(TSource item) { return (TWrapper)CreateWrapper(item, typeof(TWrapper)); });
        }

        /// <summary>
        /// Creates the wrapper.
        /// </summary>
        /// <param name="objItem">The item.</param>
        /// <param name="objWrapperType">Type of the wrapper.</param>
        /// <returns></returns>
        private static object CreateWrapper(object objItem, Type objWrapperType)
        {
            //Try get state cached binder
            State.ElementState objElementState = objItem as State.ElementState;
            // Only element states wrapped as a BindingDelegate type reuse a cached wrapper; any
            // other pairing gets a new instance on every call.
            if (objElementState != null && typeof(Controls.BindingDelegate).IsAssignableFrom(objWrapperType))
            {
                Controls.BindingDelegate objDelegate = objElementState.Delegate;
                if (objDelegate == null)
                {
                    // The wrapper type must have a public constructor that takes the item, or
                    // Activator throws here.
                    objDelegate = (Controls.BindingDelegate)Activator.CreateInstance(objWrapperType, objItem); //Create new instance
                    // The first wrapper created for a state is stored on it, so later calls with
                    // the same wrapper type return that same instance.
                    objElementState.SetDelegate(objDelegate);
                }

                //Verify binding type
                if (objDelegate.GetType() == objWrapperType)
                {
                    // A cached delegate of another type is left in place; the caller then gets a
                    // new, uncached wrapper below.
                    return objDelegate;
                }
            }
            
            //Create new instance
            return Activator.CreateInstance(objWrapperType, objItem);
        }
    }
}
