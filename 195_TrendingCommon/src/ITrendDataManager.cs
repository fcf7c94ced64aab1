/*
 * Contract for persisting trend data and disposing of it. Saving into a temporary directory, with
 * an optional cap on kept points, is started and stopped. Pending data goes to a destination
 * directory, and stored data is read back or written.
 */
using System;
using System.Collections.Generic;
using Trending.Dto;

namespace Trending.Common
{
    /// <summary>
    /// Provides methods for storing and retrieving trend data.
    /// </summary>
    public interface ITrendDataManager : IDisposable
    {
        void StopSavingTrendData();
        void StartSavingTrendData(string tempDirectoryPath, long? maxPointsToKeep);
        void SavePendingData(string destinationDirectoryPath);
        IEnumerable<ParameterData> GetTrendData(string trendDataDirectoryPath);
        void Write(List<ParameterData> data);
    }
}
