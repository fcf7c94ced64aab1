using Xunit;
using ZalveLia.Acf;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.ObviFen;
using ZalveLia.ObviFen.ComponentModel;

namespace ObviFen.Tests
{
    /// <summary>
    /// The rights demanded when a resource's program list changes, as an Isa5 resource hands its
    /// collection's add and remove demands to Isa5Element.ProcessDemandFeature.
    /// </summary>
    public class ResourceProgramRightsRegressionTests
    {
        private sealed class Programs : Isa5Collection<IAcfResourceProgram>
        {
            public Programs(IAcfElement resource)
                : base(Acf61131Features.AddResourceProgram, Acf61131Features.RemoveResourceProgram)
            {
                SetAggregator(resource);
            }
        }

        [Fact]
        public void AddingAndRemovingAProgramAreDemandedOnTheResourceThatOwnsTheList()
        {
            var programs = new Programs(new AcfElement());

            Assert.True(Isa5Element.ProcessDemandFeature(Acf61131Features.AddResourceProgram, new AcfCollectionFeatureArgs(programs)));
            Assert.True(Isa5Element.ProcessDemandFeature(Acf61131Features.RemoveResourceProgram, new AcfCollectionFeatureArgs(programs)));
        }
    }
}
