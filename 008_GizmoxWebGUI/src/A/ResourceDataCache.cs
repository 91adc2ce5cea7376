/*
 * Caches the pixel width and height of the images behind resource handles, keyed by each handle's
 * unique identifier, so that repeated size queries skip converting the handle to an image again.
 * GetWidth and GetHeight both go through GetResourceData, which looks in the shared dictionary
 * without locking and, on a miss, builds a ResourceData under a lock. A conversion that fails or
 * returns null is cached as the shared empty entry, so that handle reports 0 by 0 from then on.
 */
namespace A
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq.Expressions;
    using System.Management;
    using System.Security.Permissions;
    using System.Threading;
    using System.Web.UI.WebControls;
    using System.Web;

    using Gizmox.WebGUI.Common.Resources;
    using Gizmox.WebGUI.Common.Gateways;
    using Gizmox.WebGUI.Common.Interfaces;

    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Security;
    using Gizmox.WebGUI.Common;

    [EditorBrowsable(EditorBrowsableState.Never)]
    internal static class ResourceDataCache
    {
        // Fields
        private static volatile Dictionary<string, ResourceData> mobjResourceDataByIdentifier = new Dictionary<string, ResourceData>();
        /// <summary>
        /// Serializes cache misses, so only one thread at a time copies the dictionary and swaps it
        /// in.
        /// </summary>
        private static object mobjLock = new object();

        // Methods
        private static ResourceData GetResourceData(ResourceHandle objResourceHandle)
        {
            object _LockTargetObj = null;
            ResourceData objResourceData = null;
            // A null handle skips every check and returns null, which GetWidth and GetHeight turn
            // into 0.
            if (objResourceHandle != null)
            {
                // Unsupported handles and handles without an identifier throw instead of being
                // cached, since there would be no usable key.
                if (!objResourceHandle.IsResourceDataSupported)
                {
                    throw new NotSupportedException(ED.B(0x9cb4));
                }
                string uniqueIdentifier = objResourceHandle.GetUniqueIdentifier();
                if (string.IsNullOrEmpty(uniqueIdentifier))
                {
                    throw new NotSupportedException(ED.B(0x9c49));
                }
                // The unlocked read assumes a published dictionary is never modified; inserts copy it
                // and swap the reference inside the lock below;
                // a hit skips locking entirely.
                if (!mobjResourceDataByIdentifier.TryGetValue(uniqueIdentifier, out objResourceData))
                {
                    bool lockTaken = false;
                    try
                    {
                        Monitor.Enter(_LockTargetObj = mobjLock, ref lockTaken);
                        // Looks again under the lock because another thread may have added this
                        // identifier between the unlocked miss and taking the lock. Without this
                        // check the image would be converted twice and the entry replaced.
                        if (!mobjResourceDataByIdentifier.TryGetValue(uniqueIdentifier, out objResourceData))
                        {
                            // The image conversion runs while the lock is held, so a concurrent
                            // miss for any other identifier waits until it finishes.
                            objResourceData = ResourceData.Create(objResourceHandle);
                            Dictionary<string, ResourceData> objNewDictionary = new Dictionary<string, ResourceData>(mobjResourceDataByIdentifier);
                            objNewDictionary[uniqueIdentifier] = objResourceData;
                            mobjResourceDataByIdentifier = objNewDictionary;
                        }
                    }
                    finally
                    {
                        // Exit runs only if Enter actually set lockTaken, so an exception thrown
                        // before the lock was taken does not release a lock this thread never
                        // held.
                        if (lockTaken)
                        {
                            Monitor.Exit(_LockTargetObj);
                        }
                    }
                }
            }
            return objResourceData;
        }

        internal static int GetHeight(ResourceHandle objResourceHandle)
        {
            ResourceData data = GetResourceData(objResourceHandle);
            if (data != null)
            {
                return data.Height;
            }
            return 0;
        }

        internal static int GetWidth(ResourceHandle objResourceHandle)
        {
            ResourceData data = GetResourceData(objResourceHandle);
            if (data != null)
            {
                return data.Width;
            }
            return 0;
        }

        // Nested Types
        private class ResourceData
        {
            /// <summary>
            /// One shared zero-size instance, returned for every handle whose image could not be
            /// obtained.
            /// </summary>
            private static ResourceDataCache.ResourceData mobjEmpty = new ResourceDataCache.ResourceData();
            private readonly int mintHeight;
            private readonly int mintWidth;

            private ResourceData()
            {
            }

            /// <summary>
            /// Only the two dimensions are copied, and the entry keeps no reference to the image.
            /// </summary>
            private ResourceData(System.Drawing.Image objImage)
            {
                this.mintHeight = objImage.Height;
                this.mintWidth = objImage.Width;
            }

            /// <summary>
            /// Any exception from ToImage is swallowed, and a null image is treated the same way.
            /// Both cases give Empty, so callers never see a load failure, only a size of 0 by 0.
            /// </summary>
            internal static ResourceDataCache.ResourceData Create(ResourceHandle objResourceHandle)
            {
                if (objResourceHandle != null)
                {
                    try
                    {
                        System.Drawing.Image image = objResourceHandle.ToImage();
                        if (image != null)
                        {
                            return new ResourceDataCache.ResourceData(image);
                        }
                    }
                    catch
                    {
                    }
                }
                return Empty;
            }

            public static ResourceDataCache.ResourceData Empty
            {
                get
                {
                    return mobjEmpty;
                }
            }

            public int Width
            {
                get
                {
                    return this.mintWidth;
                }
            }

            public int Height
            {
                get
                {
                    return this.mintHeight;
                }
            }
        }
    }
}
