namespace LORLEVEX.Model.DSI.Node
{
  using System;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;

  using LORLEVEX.Model.DSI.ControlIo;
  using LORLEVEX.Utilities;

  /// <summary>
  /// Read-only DSI Node Command References
  /// </summary>
  public class NodeCommandReference : ReadOnlyCollection<CommandReference>
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="NodeCommandReference"/> class.
    /// </summary>
    /// <param name="dataSet">The command references to build from</param>
    public NodeCommandReference(IEnumerable<CommandReference> dataSet)
      : base(GetCommandReference(dataSet))
    {
    }

    /// <summary>
    /// Gets the command reference and initialize with extra references up to port 5.
    /// </summary>
    /// <param name="dataSet">
    /// The command references to build 
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// A <see cref="ArgumentNullException"/> when value is null
    /// </exception>
    /// <exception cref="ArgumentOutOfRangeException">
    /// A <see cref="ArgumentOutOfRangeException"/> when the input span greaterthan 5
    /// </exception>
    private static List<CommandReference> GetCommandReference(IEnumerable<CommandReference> dataSet)
    {
      Guard.ArgumentNotNull(dataSet, "dataSet");

      // Copying enumerates the input once, so a lazy sequence is not read again.
      var commandReferences = new List<CommandReference>(dataSet);
      if (commandReferences.Count > 5)
      {
        throw new ArgumentOutOfRangeException("dataSet");
      }

      // Three inputs gain two empty entries, giving five; an empty input gives five empty ones.
      while (commandReferences.Count < 5)
      {
        // Assume no command
        commandReferences.Add(new CommandReference());
      }

      return commandReferences;
    }

    /// <summary>
    /// Setup port command
    /// </summary>
    /// <param name="port">The port address</param>
    /// <param name="reference">The reference to store</param>
    /// <returns>A look-alike class</returns>
    public NodeCommandReference SetPortReference(byte port, ushort reference)
    {
      // The new list is a copy, so this instance stays unchanged; the result goes back through the
      // constructor and is checked and padded again, still five entries.
      var content = new List<CommandReference>(this);
      // Port indexes the list directly, so only 0 to 4 are valid; 5 or more throws
      // ArgumentOutOfRangeException from the list indexer.
      var entry = content[port];
      // The entry is rebuilt rather than edited, keeping its command and replacing only the
      // reference.
      entry = new CommandReference(entry.Command, reference);
      content[port] = entry;
      return new NodeCommandReference(content);
    }

    /// <summary>
    /// Setup port command
    /// </summary>
    /// <param name="port">The port address</param>
    /// <param name="command">The command to save</param>
    /// <returns>A look-alike class</returns>
    public NodeCommandReference SetPortCommand(byte port, DsiCommonCommands command)
    {
      var content = new List<CommandReference>(this);
      var entry = content[port];
      // Keeps the existing reference and replaces only the command; the same 0 to 4 port range
      // applies.
      entry = new CommandReference(command, entry.Reference);
      content[port] = entry;
      return new NodeCommandReference(content);
    }
  }
}
