/*
 * Tests the Google overlay collection editor by calling its non-public CreateNewItemTypes and
 * GetDisplayText through reflection. A design surface supplies the services, and a type discovery
 * service registered in it returns a fixed mix of overlay types, of which the test expects only
 * the marker followed by the concrete non-generic subclass. The editor is created uninitialized,
 * so no constructor runs, and its base-class context field is set by hand.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;
using System.Runtime.Serialization;
using Gizmox.WebGUI.Forms.Google;
using Xunit;

namespace Gizmox.Tests.Google
{
    public class OverlayCollectionEditorTests
    {
        public class PolylineOverlay : GoogleMapOverlay { }
        public abstract class ShapeOverlay : GoogleMapOverlay { }
        public class TaggedOverlay<T> : GoogleMapOverlay { }

        private class Discovery : ITypeDiscoveryService
        {
            public ICollection GetTypes(Type objBaseType, bool blnExcludeGlobalTypes)
            {
                // Returns the same five types whatever base type is asked for: the base overlay, a
                // concrete subclass, the marker, an abstract subclass and an open generic one.
                return new Type[] { typeof(GoogleMapOverlay), typeof(PolylineOverlay), typeof(GoogleMapMarkerOverlay), typeof(ShapeOverlay), typeof(TaggedOverlay<>) };
            }
        }

        /// <summary>The designer's context: the services of a design surface (its host).</summary>
        private class DesignerContext : ITypeDescriptorContext
        {
            /// <summary>
            /// Each context owns its own design surface, and GetService passes every request to it,
            /// so services added to the surface's IServiceContainer become visible to the editor.
            /// </summary>
            public DesignSurface Surface = new DesignSurface();
            public object GetService(Type objType) { return Surface.GetService(objType); }
            public IContainer Container { get { return null; } }
            public object Instance { get { return null; } }
            public PropertyDescriptor PropertyDescriptor { get { return null; } }
            public bool OnComponentChanging() { return true; }
            public void OnComponentChanged() { }
        }

        /// <summary>
        /// Finds a non-public instance method by name; if none exists GetMethod returns null and
        /// the Invoke call throws NullReferenceException.
        /// </summary>
        private static object Call(object objEditor, string strMethod, params object[] arrArguments)
        {
            return objEditor.GetType().GetMethod(strMethod, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(objEditor, arrArguments);
        }

        [Fact]
        public void ListsTheMarkerFirstThenDiscoveredOverlaysAndShowsWindowInfoContent()
        {
            DesignerContext objContext = new DesignerContext();
            ((IServiceContainer)objContext.Surface.GetService(typeof(IServiceContainer))).AddService(typeof(ITypeDiscoveryService), new Discovery());
            GoogleMapMarkerOverlay objMarker = new GoogleMapMarkerOverlay();
            objMarker.WindowInfoContent = "Head office";
            // Mono's CollectionEditor asks its (not yet set) context for services in its constructor,
            // so the editor is made without it and given the context that EditValue would set.
            object objEditor = FormatterServices.GetUninitializedObject(typeof(GoogleOverlayCollectionEditor));
            // The field is looked up on CollectionEditor itself, because GetField with NonPublic
            // does not return private fields declared on a base class.
            typeof(CollectionEditor).GetField("context", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(objEditor, objContext);

            Assert.Equal(new Type[] { typeof(GoogleMapMarkerOverlay), typeof(PolylineOverlay) }, Call(objEditor, "CreateNewItemTypes"));
            // The marker is shown by its WindowInfoContent, while the polyline is shown by its
            // class name.
            Assert.Equal("Head office", Call(objEditor, "GetDisplayText", objMarker));
            Assert.Equal("PolylineOverlay", Call(objEditor, "GetDisplayText", new PolylineOverlay()));
        }
    }
}
