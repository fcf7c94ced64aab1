/*
 * Declares the contracts for native file handling and new-device listing. Nodes can be saved to
 * and loaded from a stream or file, and a listed device can create its own node.
 */
using System.Collections.Generic;
using System.Drawing;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.Core
{
    public interface INewDeviceData
    {
        /// <summary>
        /// Receives a callback that takes the node, which the method hands to the INode it returns
        /// wrapped in a Response.
        /// </summary>
        Response<INode> CreateMe(System.Action<INode> nodeInitialized);
        Image Image { get; }
        string Name { get; }
        string Classification { get; }
        IDictionary<string, string> AdditionalDescriptionDictionary { get; }
        IDictionary<string, string> DescriptionDictionary { get; }
        IDictionary<string, string> KeywordDictionary { get; }
    }

    public interface INativeSaveLoad
    {
        /// <summary>
        /// Load and Save come in stream and file pairs, and both loads take a callback that
        /// receives the node.
        /// </summary>
        Response<INode> Load(System.IO.Stream loadStream, System.Action<INode> nodeInitialized);
        void Save(INode node, System.IO.Stream saveStream);
        Response<INode> Load(string loadFile, System.Action<INode> nodeInitialized);
        void Save(INode node, string saveFile);
        string FileExtension { get; }
    }

    public interface INativeSaving
    {
        INode Owner { get; }
        void Save(string file);
        void Save(System.IO.Stream stream);
    }
}
