/*
 * Supplies the design-time collection editor for GoogleMapOverlayCollection, deciding which
 * overlay types can be added and how each item is labelled. The new-item types come from the
 * designer's type discovery service, with GoogleMapMarkerOverlay placed first. Markers are shown
 * by their info-window text when they have any.
 */
using System;
using System.Collections;
using System.ComponentModel.Design;
using System.Drawing.Design;

using Gizmox.WebGUI.Forms.Design;

namespace Gizmox.WebGUI.Forms.Google
{
    public class GoogleOverlayCollectionEditor : CollectionEditor
    {
        public GoogleOverlayCollectionEditor()
            : base(typeof(GoogleMapOverlayCollection))
        {
        }

        protected override Type[] CreateNewItemTypes()
        {
            ArrayList items = new ArrayList();

            IDesignerHost host = (IDesignerHost) this.GetService(typeof(IDesignerHost));

            // Without a designer host or discovery service, nothing is added and the editor offers
            // an empty type list.
            if (host != null)
            {
                ITypeDiscoveryService discoveryService = (ITypeDiscoveryService) host.GetService(typeof(ITypeDiscoveryService));
                
                if (discoveryService != null)
                {
                    // Adding the marker type first puts it at the head of the list; if discovery
                    // returns it as well, the Contains check below skips the duplicate.
                    items.Add(typeof(GoogleMapMarkerOverlay));

                    foreach (Type type in DesignerUtils.FilterGenericTypes(discoveryService.GetTypes(typeof(GoogleMapOverlay), false)))
                    {
                        // Skips the base overlay type itself and abstract types, since neither can
                        // be created as a new item.
                        if ((type != typeof(GoogleMapOverlay)) && (!type.IsAbstract))
                        {
                            if (type.IsPublic || type.IsNestedPublic)
                            {
                                if (!items.Contains(type))
                                {
                                    items.Add(type);
                                }
                            }
                        }
                    }
                }
            }

            return (Type[]) items.ToArray(typeof(Type));
        }

        protected override string GetDisplayText(object value)
        {
            GoogleMapMarkerOverlay option = value as GoogleMapMarkerOverlay;

            // A marker whose content is null or empty, and any non-marker item, gets the base
            // editor's text instead.
            if (option != null && !string.IsNullOrEmpty(option.WindowInfoContent))
            {
                return option.WindowInfoContent;
            }

            return base.GetDisplayText (value);
        }
    }
}
