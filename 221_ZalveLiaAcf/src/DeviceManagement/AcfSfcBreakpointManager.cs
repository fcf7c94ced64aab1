/*
 * Adds SFC breakpoints for chart elements and checks whether an element already has one, on top of
 * the AcfBreakpointManager base. Each public Add overload forwards to a virtual AddCore. AddCore
 * walks up from the element to an IAcfLanguageContainer and requires that container to also be an
 * IAcfSfcBreakpointFactory. It lets the factory build the breakpoint, then registers it through
 * the inherited add call. Contains forwards to ContainsCore, which scans the inherited
 * AcfToVsBreakpoint map rather than keeping a list of its own.
 */
using EnvDTE;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative.Sfc;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.Fieldbus.Debug;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// Aam abstraction of IAcfSfcBreakpointManager
    /// </summary>
    public class AcfSfcBreakpointManager : AcfBreakpointManager, IAcfSfcBreakpointManager  
    {
        public AcfSfcBreakpointManager(IAcfCamProject parent): 
            base (parent)
        {
            
        }

        protected virtual IAcfSfcBreakpoint AddCore(IAcfSfcElement sfcElement,
                                                    AcfSfcBreakpointType type, string name)
        {
            // Stays null unless every step succeeds: a container is found, it implements the
            // factory interface, the factory returns a breakpoint, and add reports success. A
            // false from add also yields null, so callers cannot tell which step failed.
            IAcfSfcBreakpoint sfcb = null;
            IAcfLanguageContainer container = sfcElement.SearchInParent<IAcfLanguageContainer>();
            if(container != null)
            {
                IAcfSfcBreakpointFactory sfcFactory = container as IAcfSfcBreakpointFactory;
                if(sfcFactory != null)
                {
                    IAcfSfcBreakpoint sfcBreakpoint = sfcFactory.CreateBreakpoint(sfcElement, type);
                    if(sfcBreakpoint != null)
                    {
                        sfcb = add(sfcBreakpoint, name) ? sfcBreakpoint : sfcb;
                    }
                }
            }
            return sfcb;
        }
        /// <summary>
        /// Runs the same chain as the three-argument overload and differs only in passing the
        /// context element through to CreateBreakpoint.
        /// </summary>
        protected virtual IAcfSfcBreakpoint AddCore(IAcfSfcElement sfcElement,
                                                    AcfSfcBreakpointType type, string name,
                                                    IAcfServiceProviderElement context)
        {
            IAcfSfcBreakpoint sfcb = null;
            IAcfLanguageContainer container = sfcElement.SearchInParent<IAcfLanguageContainer>();
            if (container != null)
            {
                IAcfSfcBreakpointFactory sfcFactory = container as IAcfSfcBreakpointFactory;
                if (sfcFactory != null)
                {
                    IAcfSfcBreakpoint sfcBreakpoint = sfcFactory.CreateBreakpoint(sfcElement, type, context);
                    if (sfcBreakpoint != null)
                    {
                        sfcb = add(sfcBreakpoint, name) ? sfcBreakpoint : sfcb;
                    }
                }
            }
            return sfcb;
        }

        protected virtual bool ContainsCore(IAcfSfcElement sfcElement)
        {
            bool contains = false;
            // A null or empty map gives false without iterating. Otherwise the scan is linear over
            // every entry and skips keys that are not SFC breakpoints. It stops at the first
            // breakpoint whose SfcElement is the same reference as the argument, since == on
            // interface types compares references.
            if(AcfToVsBreakpoint != null &&
               AcfToVsBreakpoint.Count > 0)
            {
                foreach(var kv in AcfToVsBreakpoint)
                {
                    var sfcBreakpoint = kv.Key as IAcfSfcBreakpoint;
                    if(sfcBreakpoint != null &&
                       sfcElement == sfcBreakpoint.SfcElement)
                    {
                        contains = true;
                        break;
                    }
                }
            }

            return contains;
        }

        public IAcfSfcBreakpoint Add(IAcfSfcElement sfcElement,
                                     AcfSfcBreakpointType type, string name)
        {
            return AddCore(sfcElement, type, name);
        }

        public IAcfSfcBreakpoint Add(IAcfSfcElement sfcElement,
                                     AcfSfcBreakpointType type, string name,
                                     IAcfServiceProviderElement context)
        {
            return AddCore(sfcElement, type, name, context);
        }

        public bool Contains(IAcfSfcElement sfcElement)
        {
            return ContainsCore(sfcElement);
        }
    }
}
