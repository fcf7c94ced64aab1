using System.Runtime.InteropServices;
using ZalveLia.Acf.Control;

namespace ZalveLia.DataUploadDownload.Api
{
    /// <summary>
    /// Moves the values of a resource's variables between the project and the controller.
    /// Initialize names the resource before each transfer; a transfer answers whether it
    /// succeeded.
    /// </summary>
    public interface IDataValueManager
    {
        void Initialize(IAcfResource resource);

        bool ExecuteDataUpload();

        bool ExecuteDataDownload();
    }

    /// <summary>
    /// Service type under which the data value manager is offered (no file gives its GUID: this
    /// one is new).
    /// </summary>
    [Guid("dd639737-7c17-4337-8605-c6fdce02521d")]
    public interface SDataValueManager
    {
    }
}
