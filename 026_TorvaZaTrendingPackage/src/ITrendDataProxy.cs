/*
 * Contract for a trend data source. Getters return strings for parameters, trace definitions,
 * values, last run data, saved configuration and language. Void members drive saving, dirty state,
 * help, collection start and stop, and configuration updates.
 */
using Trending.Common;

namespace TorvaZa.TrendingPackage
{
    public interface ITrendDataProxy
    {
        string GetAllParametersAsJson();

        string GetTraceDefinitionsAsJson(string selectedParameters);

        string GetTraceSelectionItemsAsJson();

        string GetTrendValues();

        string GetUpdatedTraceNameByGuid(string guid);

        string GetLastRunData();

        string GetSavedConfiguration();

        string GetLanguage();

        void LaunchHelp();

        void Save();

        void SetDirtyState();

        void SetHelpTopic(string topic);

        void StartTrendDataCollection();

        void StopTrendDataCollection();

        void UpdateConfiguration(string configuration);
    }
}
