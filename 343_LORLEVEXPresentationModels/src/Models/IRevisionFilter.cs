using System.Collections.Generic;

namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// When set, only major revisions in this set are offered.
    /// </summary>
    public interface IRevisionFilter
    {
        /// <summary>
        /// Gets or sets the intersect filter.
        /// </summary>
        IEnumerable<int> MajorIntersectFilter { get; set; }
    }
}
