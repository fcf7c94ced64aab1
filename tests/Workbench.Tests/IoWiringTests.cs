using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Xunit;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Workbench.Core;
using ZalveLia.Workbench.IoWiringTool.Commands;
using ZalveLia.Workbench.IoWiringTool.ViewModel;

namespace Workbench.Tests
{
    /// <summary>
    /// A resource with I/O device nodes as the editor finds it: the device factory, the variables of the
    /// resource, and, for each device added, its channels (direct variables) in channel view models of the
    /// editor. The editor's own view model is WPF; what it hands the commands (the undo manager, the channel of
    /// a name) is given here.
    /// </summary>
    internal sealed class IoResource
    {
        public readonly CommandsManager Commands = new CommandsManager();
        public readonly Fake Resource;
        private readonly Fake _nodes = new Fake(typeof(IAcfCollection<IAcfDeviceNode>));
        private readonly Fake _variables = new Fake(typeof(IAcfCollection<IAcfVariable>));
        private readonly Fake _editor = new Fake(typeof(IIoWiringViewModel));
        public readonly List<ChannelViewModel> Channels = new List<ChannelViewModel>();

        public IoResource()
        {
            Resource = new Fake(typeof(IAcfResource), typeof(IAcfDeviceNodeCollectionProvider), typeof(IAcfVariableCollectionProvider), typeof(IAcfFactory<IAcfDeviceInfo, int, IAcfDeviceNode>))
                .Set("Name", "Micro850").Set("DevicesNodes", _nodes.As<IAcfCollection<IAcfDeviceNode>>()).Set("Variables", _variables.As<IAcfCollection<IAcfVariable>>())
                .On("CreatePart", a => AddNode((IAcfIoDeviceInfo)a[0], (int)a[1]));
            _editor.Set("CommandsManager", Commands)
                .On("GetSelectable", a => Channels.FirstOrDefault(c => c.UniqueName == (string)a[0]));
        }

        public IAcfDeviceNodeCollectionProvider Provider { get { return Resource.As<IAcfDeviceNodeCollectionProvider>(); } }

        public IEnumerable<IAcfIoDeviceNode> Nodes { get { return _nodes.Items.Cast<IAcfIoDeviceNode>(); } }

        public static IAcfDataType Type(string name, AcfStandardDataType type)
        {
            return new Fake(typeof(IAcfDataType)).Set("Name", name).Set("StandardDataType", type).As<IAcfDataType>();
        }

        public static IAcfDataType Array(IAcfDataType element, int lower, int upper)
        {
            var dimension = new Fake(typeof(IAcfArrayDimension)).Set("Lower", (long)lower).Set("Upper", (long)upper).As<IAcfArrayDimension>();
            var dimensions = new Fake(typeof(IAcfCollection<IAcfArrayDimension>));
            dimensions.Items.Add(dimension);
            return new Fake(typeof(IAcfArrayType)).Set("Name", "ARRAY").Set("StandardDataType", AcfStandardDataType.Array)
                .Set("ElementDataType", element).Set("ArrayDimensions", dimensions.As<IAcfCollection<IAcfArrayDimension>>()).As<IAcfDataType>();
        }

        public static IAcfIoDeviceInfo Device(string name, int channels, IAcfDataType type)
        {
            return new Fake(typeof(IAcfIoDeviceInfo)).Set("Name", name).Set("NbMaxChannel", channels).Set("DataType", type)
                .Set("ChannelKind", AcfVariableKind.InputVariable).As<IAcfIoDeviceInfo>();
        }

        public IAcfVariable Variable(string name, IAcfDataType type, AcfVariableKind kind = AcfVariableKind.VarGlobal)
        {
            var variable = new Fake(typeof(IAcfVariable)).Set("Name", name).Set("Kind", kind).Set("DataType", type).Set("Comment", string.Empty)
                .Set("Parent", Resource.As<IAcfResource>()).As<IAcfVariable>();
            _variables.Items.Add(variable);
            return variable;
        }

        /// <summary>
        /// The device the engine creates for the factory: one node at the order, with a channel a point,
        /// %IX{order}.0, %IX{order}.1, ... The editor then shows each channel.
        /// </summary>
        private IAcfDeviceNode AddNode(IAcfIoDeviceInfo info, int order)
        {
            var directVariables = new Fake(typeof(IAcfCollection<IAcfPartialDirectVariable>));
            var node = new Fake(typeof(IAcfIoDeviceNode), typeof(IAcfAlias), typeof(IAcfDirectVariableCollectionProvider))
                .Set("Name", info.Name).Set("Order", order).Set("Info", info).Set("DirectVariables", directVariables.As<IAcfCollection<IAcfPartialDirectVariable>>());
            var device = new Fake(typeof(IDeviceNodeViewModel)).Set("IoWiringInstance", _editor.As<IIoWiringViewModel>()).Set("Info", info).Set("Order", order);
            var view = new Fake(typeof(ICollectionView));
            device.Set("ChannelsView", view.As<ICollectionView>());
            for (int i = 0; i < info.NbMaxChannel; i++)
            {
                uint point = (uint)i;
                var channel = new Fake(typeof(IAcfDirectVariable)).Set("Name", string.Format("%IX{0}.{1}", order, i)).Set("Comment", string.Empty)
                    .Set("DataType", info.DataType).On("GetAddress", a => new List<uint> { (uint)order, point }).As<IAcfDirectVariable>();
                directVariables.Items.Add(channel);
                var channelView = new ChannelViewModel(channel, device.As<IDeviceNodeViewModel>());
                view.Items.Add(channelView);
                Channels.Add(channelView);
            }

            _nodes.Items.Add(node.As<IAcfIoDeviceNode>());
            return node.As<IAcfIoDeviceNode>();
        }

        /// <summary>
        /// What the editor does when a variable's channel changes: the channels the variable is now wired to show
        /// it, the others show none.
        /// </summary>
        public void AttachVariables()
        {
            foreach (ChannelViewModel channel in Channels)
            {
                channel.WiredVariable = channel.DirectVariable.GetWiredVariable(Resource.As<IAcfVariableCollectionProvider>());
            }
        }

        public ChannelViewModel Channel(string name)
        {
            return Channels.Single(c => c.UniqueName == name);
        }
    }

    public class IoWiringTests
    {
        private static readonly IAcfDataType Bool = IoResource.Type("BOOL", AcfStandardDataType.Bool);

        private static WireVariableValidationResultReason[] Reasons(IAcfVariable variable, IChannelViewModel channel)
        {
            return WireVariableValidator.Validate(variable, channel).Select(r => r.Reason).ToArray();
        }

        // The job: a device added to the resource, two variables wired on its channels, one unwired; undo
        // brings back each step.
        [Fact]
        public void AddDeviceWireTwoVariablesAndUnwireOne()
        {
            var io = new IoResource();
            var startButton = io.Variable("Start_PB", Bool);
            var stopButton = io.Variable("Stop_PB", Bool);

            io.Commands.Do(new AddDeviceCommand(io.Provider, IoResource.Device("2080-IQ4", 4, Bool), 1, "Buttons", "Push buttons"));
            var node = io.Nodes.Single();
            Assert.Equal(1, node.Order);
            Assert.Equal("Buttons", ((IAcfAlias)node).Alias);
            Assert.Equal("Push buttons", node.Comment);

            Assert.Empty(Reasons(startButton, io.Channel("%IX1.0")));
            io.Channel("%IX1.0").WireVariable(startButton);
            io.Channel("%IX1.1").WireVariable(stopButton);
            io.AttachVariables();
            Assert.Equal("%IX1.0", startButton.Channel.Name);
            Assert.Equal("%IX1.1=Stop_PB", io.Channel("%IX1.1").Name);

            io.Channel("%IX1.1").UnwireVariable();
            io.AttachVariables();
            Assert.Null(stopButton.Channel);
            Assert.Equal("%IX1.0", startButton.Channel.Name);

            io.Commands.Undo();
            Assert.Equal("%IX1.1", stopButton.Channel.Name);
            io.Commands.Undo();
            io.Commands.Undo();
            io.Commands.Undo();
            Assert.Null(startButton.Channel);
            Assert.Empty(io.Nodes);
        }

        [Fact]
        public void WiringAnotherVariableOnAWiredChannelFreesTheFirstAndUndoGivesItBack()
        {
            var io = new IoResource();
            var first = io.Variable("Start_PB", Bool);
            var second = io.Variable("Reset_PB", Bool);
            io.Commands.Do(new AddDeviceCommand(io.Provider, IoResource.Device("2080-IQ4", 4, Bool), 1, "", ""));
            io.Channel("%IX1.0").WireVariable(first);
            io.AttachVariables();

            io.Channel("%IX1.0").WireVariable(second);

            Assert.Null(first.Channel);
            Assert.Equal("%IX1.0", second.Channel.Name);
            io.Commands.Undo();
            Assert.Equal("%IX1.0", first.Channel.Name);
            Assert.Null(second.Channel);
        }

        [Fact]
        public void OnlyGlobalVariablesOfTheChannelTypeMayBeWired()
        {
            var io = new IoResource();
            io.Commands.Do(new AddDeviceCommand(io.Provider, IoResource.Device("2080-IQ4", 4, Bool), 1, "", ""));
            var local = io.Variable("Counter", Bool, AcfVariableKind.Var);
            var speed = io.Variable("Speed", IoResource.Type("INT", AcfStandardDataType.Int));

            Assert.Equal(new[] { WireVariableValidationResultReason.InvalidVariableKind },
                Reasons(local, io.Channel("%IX1.0")));
            Assert.Equal(new[] { WireVariableValidationResultReason.IncompatibleDataType },
                Reasons(speed, io.Channel("%IX1.0")));
        }

        [Fact]
        public void ByteVariableMayBeWiredOnABooleanDevice()
        {
            var io = new IoResource();
            io.Commands.Do(new AddDeviceCommand(io.Provider, IoResource.Device("OAI", 4, IoResource.Type("BOOLEAN", AcfStandardDataType.Boolean)), 1, "", ""));
            var status = io.Variable("Status", IoResource.Type("BYTE", AcfStandardDataType.Byte));

            Assert.Empty(Reasons(status, io.Channel("%IX1.0")));
        }

        // An array takes one channel an element from the channel it is wired on: it must fit in the
        // channels left, and none of them may be wired already.
        [Fact]
        public void ArrayNeedsAsManyFreeChannelsAsElements()
        {
            var io = new IoResource();
            io.Commands.Do(new AddDeviceCommand(io.Provider, IoResource.Device("2080-IQ4", 4, Bool), 1, "", ""));
            var lamps = io.Variable("Lamps", IoResource.Array(Bool, 1, 3));
            io.Channel("%IX1.3").WireVariable(io.Variable("Spare", Bool));
            io.AttachVariables();

            Assert.Equal(new[] { WireVariableValidationResultReason.NotEnoughChannels },
                Reasons(lamps, io.Channel("%IX1.2")));
            Assert.Equal(new[] { WireVariableValidationResultReason.NotEnoughFreeChannels },
                Reasons(lamps, io.Channel("%IX1.1")));
            Assert.Empty(Reasons(lamps, io.Channel("%IX1.0")));

            io.Channel("%IX1.0").WireVariable(lamps);
            io.AttachVariables();
            Assert.Equal(new[] { "%IX1.0", "%IX1.1", "%IX1.2" }, lamps.GetDirectVariableNames());
            Assert.Equal("%IX1.2=Lamps[2]", io.Channel("%IX1.2").Name);
        }
    }
}
