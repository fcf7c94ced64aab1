using System.IO;

namespace ZalveLia.Acf.DataImport
{
    /// <summary>
    /// Guarda informação de um Arquivo fora do ISaLib
    /// Este Arquivo pode ser Alterado por outro programa.
    /// Por exemplo um programa ST, ou um arquivo XML.
    /// </summary>
    public interface IAcfExtendedFileInfo
    {
        /// <summary>
        /// Must run before the stream and content members are used.
        /// </summary>
        void Init();
        /// <summary>
        /// Nome da Parte do arquivo
        /// </summary>
        string FileName { get; set; }
        /// <summary>
        /// Nome completo acesso ao arquivo.
        /// </summary>
        string FullName { get; }
        /// <summary>
        /// Obtém um <see cref="Stream"/> para o arquivo
        /// </summary>
        Stream GetStream();
        /// <summary>
        /// Obtém um <see cref="Stream"/> para o arquivo
        /// </summary>
        Stream OpenRead();
        /// <summary>
        /// Mode and access follow System.IO.FileMode and FileAccess, as in File.Open.
        /// </summary>
        Stream Open(FileMode mode, FileAccess access);
        /// <summary>
        /// O elemento dono destes arquivos
        /// </summary>
        IAcfExtendedElementInfo ParentInfo { get; }
        /// <summary>
        /// O nome original do arquivo.
        /// </summary>
        string OriginalName { get; }
        /// <summary>
        /// Se o conteúdo está em memória.
        /// </summary>
        bool IsContentOnMemory { get; set; }
        /// <summary>
        /// Se não ser Escrito será destruído
        /// </summary>
        bool IsRemoved { get; set; }
        /// <summary>
        /// Apenas leitura
        /// Não pode ser deletado.
        /// </summary>
        bool IsReadOnly { get; }
        /// <summary>
        /// Conteúdo do arquivo.
        /// Estarão carregados no momento da importação.
        /// </summary>
        byte[] Content { get; set; }
        /// <summary>
        /// salva arquivo no destino original 
        /// Apaga da memória.
        /// </summary>
        void SaveContent();
        /// <summary>
        /// Se o arquivo existe.
        /// </summary>
        bool Exist { get; }
    }
}
