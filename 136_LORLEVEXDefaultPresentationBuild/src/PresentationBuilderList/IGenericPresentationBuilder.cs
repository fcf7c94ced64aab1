/*
 * Declares a builder that produces pairs of repository item builders and their source objects,
 * plus two asynchronous steps that act on the project's changes.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LORLEVEX.PresentationModels.Repository;

namespace LORLEVEX.DefaultPresentationBuilders.PresentationBuilderList {
    public interface IGenericPresentationBuilder {
        ICollection<KeyValuePair<IRepositoryItemBuilder, Object>> GenerateRepositoryItemBuilderList(Boolean refreshExisting, Guid scopedEvent);
        Task SetupChangesToProject();
        Task CommitChangesToProject();
    }
}
