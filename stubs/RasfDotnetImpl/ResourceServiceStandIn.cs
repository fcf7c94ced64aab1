// Stand-in for the Resource Service that the query service provider (TELVEVIO.ViewDesigner.DIB.Data)
// sends its queries to, hosted by the stand-in kernel (FrameworkImpl). It answers the "Query"
// operation from the request it gets: it takes the rows of the predefined query named in the
// request from Tables, keeps those that match the condition tree, sorts them by the sort keys,
// and returns the page asked for (offset, count) with the total number of matching rows.
// Request and answer are PropertyBags; nested condition items and rows travel as bytes values
// holding PropertyBags of their own.
using System;
using System.Collections.Generic;
using System.Linq;
using Google.ProtocolBuffers;
using TorvaZa.ServiceFramework.DataTypes;

namespace Fenlevio.ServiceFramework.Messaging
{
  public static class ResourceServiceStandIn
  {
    public const string ServiceID = "ResourceService";

    /// <summary>
    /// The rows of each predefined query, by its name (such as "Tags"); a row maps DIB fields
    /// (such as "Name" or "Data Type") to values. The program that hosts the stand-in fills it.
    /// </summary>
    public static readonly Dictionary<string, List<Dictionary<string, string>>> Tables =
        new Dictionary<string, List<Dictionary<string, string>>>();

    public static ByteString Invoke(string operation, ByteString requestBody)
    {
      if (operation != "Query")
      {
        throw new ServiceFault("The Resource Service has no operation '" + operation + "'.");
      }
      PropertyBag request = PropertyBag.ParseFrom(requestBody);
      string query = Values(request, "query").Select(v => v.StringValue).FirstOrDefault();
      List<Dictionary<string, string>> rows;
      lock (Tables)
      {
        rows = Tables.TryGetValue(query ?? "", out rows) ? new List<Dictionary<string, string>>(rows) : new List<Dictionary<string, string>>();
      }

      List<PropertyBag> condition = Values(request, "condition").Select(v => PropertyBag.ParseFrom(v.BytesValue)).ToList();
      IEnumerable<Dictionary<string, string>> matching = rows.Where(row => Matches(condition, row));

      IOrderedEnumerable<Dictionary<string, string>> sorted = null;
      foreach (PropertyBag.Types.Property key in request.PropertyValuesList.Where(p => p.Key == "sortAscending" || p.Key == "sortDescending"))
      {
        string field = key.Value.StringValue;
        Func<Dictionary<string, string>, string> fieldValue = row => Field(row, field) ?? "";
        bool descending = key.Key == "sortDescending";
        sorted = sorted == null
            ? (descending ? matching.OrderByDescending(fieldValue, StringComparer.OrdinalIgnoreCase) : matching.OrderBy(fieldValue, StringComparer.OrdinalIgnoreCase))
            : (descending ? sorted.ThenByDescending(fieldValue, StringComparer.OrdinalIgnoreCase) : sorted.ThenBy(fieldValue, StringComparer.OrdinalIgnoreCase));
      }
      List<Dictionary<string, string>> result = (sorted ?? matching).ToList();

      int offset = Values(request, "offset").Select(v => v.IntegerValue).FirstOrDefault();
      int count = Values(request, "count").Select(v => v.IntegerValue).FirstOrDefault();
      IEnumerable<Dictionary<string, string>> page = result.Skip(offset);
      if (count > 0)
      {
        page = page.Take(count);
      }

      PropertyBag.Builder answer = PropertyBag.CreateBuilder()
          .AddPropertyValues(Property("total", AnyValue.CreateBuilder().SetType(AnyValue.Types.ValueType.INTEGER_VALUE).SetIntegerValue(result.Count).Build()));
      foreach (Dictionary<string, string> row in page)
      {
        PropertyBag.Builder item = PropertyBag.CreateBuilder();
        foreach (KeyValuePair<string, string> field in row)
        {
          item.AddPropertyValues(Property(field.Key, AnyValue.CreateBuilder().SetType(AnyValue.Types.ValueType.STRING_VALUE).SetStringValue(field.Value ?? "").Build()));
        }
        answer.AddPropertyValues(Property("item", AnyValue.CreateBuilder().SetType(AnyValue.Types.ValueType.BYTES_VALUE).SetBytesValue(item.Build().ToByteString()).Build()));
      }
      return answer.Build().ToByteString();
    }

    /// <summary>
    /// Each item's operator joins it to the next item; AND binds closer than OR, so the list is an
    /// OR of runs of items joined by AND. An empty list matches every row.
    /// </summary>
    private static bool Matches(List<PropertyBag> items, Dictionary<string, string> row)
    {
      if (items.Count == 0)
      {
        return true;
      }
      bool any = false;
      bool run = true;
      for (int i = 0; i < items.Count; i++)
      {
        run &= MatchesItem(items[i], row);
        bool endsRun = i == items.Count - 1 || Values(items[i], "operator").Any(v => v.StringValue == "OR");
        if (endsRun)
        {
          any |= run;
          run = true;
        }
      }
      return any;
    }

    /// <summary>
    /// A group item matches as its children do. A leaf compares its value with the row's field
    /// named by the identifier (or, where the row has no such field, the alternate identifier),
    /// ignoring case: equal for an exact match, else contained.
    /// </summary>
    private static bool MatchesItem(PropertyBag item, Dictionary<string, string> row)
    {
      List<PropertyBag> children = Values(item, "condition").Select(v => PropertyBag.ParseFrom(v.BytesValue)).ToList();
      if (children.Count > 0)
      {
        return Matches(children, row);
      }
      string actual = Field(row, Values(item, "identifier").Select(v => v.StringValue).FirstOrDefault())
          ?? Field(row, Values(item, "alternate").Select(v => v.StringValue).FirstOrDefault());
      string wanted = Values(item, "value").Select(v => v.StringValue).FirstOrDefault() ?? "";
      if (actual == null)
      {
        return false;
      }
      return Values(item, "exact").Any(v => v.BoolValue)
          ? string.Equals(actual, wanted, StringComparison.OrdinalIgnoreCase)
          : actual.IndexOf(wanted, StringComparison.OrdinalIgnoreCase) >= 0;
    }

    private static string Field(Dictionary<string, string> row, string field)
    {
      string value;
      return field != null && row.TryGetValue(field, out value) ? value : null;
    }

    private static IEnumerable<AnyValue> Values(PropertyBag bag, string key)
    {
      return bag.PropertyValuesList.Where(p => p.Key == key && p.HasValue).Select(p => p.Value);
    }

    private static PropertyBag.Types.Property Property(string key, AnyValue value)
    {
      return PropertyBag.Types.Property.CreateBuilder().SetKey(key).SetValue(value).Build();
    }
  }
}
