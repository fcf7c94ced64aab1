using System.Collections.Generic;

namespace ZalveLia.Acf.DataImport
{
    /// <summary>
    /// Informações extendidas de um project.
    /// Também é a tradutora do mundo extendido para o mundo ISaLib.
    /// Utilize os métodos Add/Remove para fazer a alteração.
    /// </summary>
    public interface IAcfExtendedProjectInfo
    {
        /// <summary>
        /// Looks up the extended information already attached to an element.
        /// </summary>
        IAcfExtendedElementInfo GetExtendedElement(IAcfElement element);
        /// <summary>
        /// Todos os Extended informados
        /// </summary>
        IEnumerable<IAcfExtendedElementInfo> ExtendedElements { get; }
        /// <summary>
        /// Se o projecto contém algum extended attach ao elemento.
        /// </summary>
        bool Contains(IAcfElement element);
        /// <summary>
        /// Attaches extended information to an element so files can be added to it.
        /// </summary>
        IAcfExtendedElementInfo AddExtendedElement(IAcfElement element);
        /// <summary>
        /// Same as the single-argument overload, with the owner element given explicitly.
        /// </summary>
        IAcfExtendedElementInfo AddExtendedElement(IAcfElement element, IAcfElement owner);
        /// <summary>
        /// O arquivo onde a definição vai ser salva.
        /// </summary>
        string XmlFile { get; }
        /// <summary>
        /// Obtém o local  onde grava o arquivo.
        /// </summary>
        string BaseFolder { get; }
        /// <summary>
        /// Salva o XML extended.
        /// </summary>
        void Save();
        /// <summary>
        /// Brings the extended elements in line with the library's elements before Save writes
        /// XmlFile.
        /// </summary>
        void SyncronizeElements();
    }
}
