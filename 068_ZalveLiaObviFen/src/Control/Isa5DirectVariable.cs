/*
 * Wraps one row of the I/O symbols table in a project DataSet as a directly represented variable
 * owned by a resource I/O device. Static helpers parse and build wiring strings made of '%', a
 * location letter, a size letter and a dot-separated unsigned address, and map location and size
 * to variable kinds, directions and standard data types. Size, address, location and wiring are
 * read and written through the symbol wrapper reached via the row's SymbolsRow, while scaling,
 * ordering and complex wiring live on the I/O row itself. Setting the parent adds the row to the
 * device's table or deletes it. Most property setters pass a feature demand, change the row under
 * SyncRoot, defer a change name, then call NotifyPropertiesChanged outside the lock.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.FeatureMatrix;

namespace ZalveLia.ObviFen.Control
{
public class Isa5DirectVariable : AcfVariable, IIsa5IOSymbol, IIsa5DirectVariable, IIsa5DatabaseWrapper {
  
  #region 字段

  /// <summary>
  /// Backing row, never null after construction; its RowState decides whether attaching or
  /// detaching does anything and whether the variable reports itself as deleted.
  /// </summary>
  private readonly ZalveLia.ObviFen.ProjectStructure._I_O_SymbolsRow _row;
  /// <summary>
  /// Cached proxy of the symbolic variable; SymbolicVariable drops it once its Parent becomes null
  /// and rebuilds it from the row on the next read.
  /// </summary>
  private IAcfVariable _symbolicVariable;
  /// <summary>
  /// Status carried across calls and updated in place by reference in GetStatusCore and
  /// SetParentCore, so earlier flags persist between reads.
  /// </summary>
  private AcfElementStatus _status = Isa5Element.DefaultStatus;
  /// <summary>
  /// Starting attribute value; GetAttributesCore revalidates it against Status on each read and
  /// stores the result back, so every read starts from the previous result.
  /// </summary>
  private int _attributes = 32545;

  #endregion // 字段
  #region 构造方法

  /// <summary>
  /// 初始化一个新的 <see cref="Isa5DirectVariable"/> 类型的实例。
  /// </summary>
  /// <param name="row">ZalveLia 5 工程文件描述符表数据行对象。</param>
  internal Isa5DirectVariable(ZalveLia.ObviFen.ProjectStructure._I_O_SymbolsRow row) {

    // Every other member dereferences _row without checking it, so a missing row is rejected here.
    if (row == null)
      throw new ArgumentNullException("row");

    _row = row;
  }

  #endregion // 构造方法

  #region 属性

  /// <summary>
  /// 获取 ZalveLia 5 工程文件描述符表数据行。
  /// </summary>
  protected ZalveLia.ObviFen.ProjectStructure._I_O_SymbolsRow Row {
    get {
      return _row;
    }
  }

  #endregion // 属性

  #region 方法
  #region 静态方法

  /// <summary>
  /// 验证指定的字符串是否是符合 ZalveLia 5 直接变量接线协议的字符串。
  /// </summary>
  /// <param name="wiring">字符串。</param>
  /// <returns>如果指定的字符串是 ZalveLia 5 直接变量接线协议则返回 <c>true</c>， 否则返回 <c>false</c>。</returns>
  public static bool IsValidWiringProtocol(string wiring) {
    // The empty check comes first so that indexing [0] is never reached for "". "%IX0" passes,
    // while "%I" fails because two characters leave no room for a size letter.
    return wiring != string.Empty && wiring[0] == '%' && wiring.Length >= 3;
  }

  /// <summary>
  /// 根据指定的直接变量位置、长度和地址生成 ZalveLia 5 直接变量接线协议字符串。
  /// </summary>
  /// <param name="location">直接变量位置。</param>
  /// <param name="size">直接变量长度。</param>
  /// <param name="address">直接变量地址。</param>
  /// <returns>ZalveLia 5 直接变量接线协议字符串。</returns>
  /// <exception cref="ArgumentException"><paramref name="address"/> 参数无效。</exception>
  public static string MakeWiringProtocol(AcfDirectVariableLocation location, AcfDirectVariableSize size, IList<uint> address) {

    // A wiring string needs at least one address component, so a null or empty list is rejected
    // before anything is built.
    if (address == null || address.Count == 0)
      throw new ArgumentException("Invalid address", "address");

    var addressBuilder = string.Empty;

    // Components are joined with '.' in list order, so {1, 2, 3} becomes "1.2.3"; "{0:d}" writes
    // each one as plain decimal.
    foreach (var addressComponent in address) {

      if (addressBuilder != string.Empty)
        addressBuilder += '.';

      addressBuilder += string.Format("{0:d}", addressComponent);
    }

    var majorSize = size.ToString();

    // Any has no letter of its own in the string and is written as "U"; ParseDirectVariableSize
    // turns any third character that is not an enum member name into Any.
    if (size == AcfDirectVariableSize.Any)
      majorSize = "U";

    // Location and size are written by their enum member names, so location I, size W and address
    // {0, 4} give "%IW0.4".
    return string.Format("%{0}{1}{2}",
      location,
      majorSize,
      addressBuilder);
  }

  /// <summary>
  /// 将 ZalveLia 5 工程文件直接变量接线项转换为 <see cref="AcfDirectVariableSize"/> 枚举值。
  /// </summary>
  /// <param name="wiring">ZalveLia 5 工程文件直接变量接线项。</param>
  /// <returns>ZalveLia 5 工程文件直接变量接线项转换为 <see cref="AcfDirectVariableSize"/> 枚举值。</returns>
  /// <exception cref="ArgumentNullException"><paramref name="wiring"/> 参数为 <c>null</c> 或为空字符串。</exception>
  /// <exception cref="ArgumentException"><paramref name="wiring"/> 参数无效。</exception>
  public static AcfDirectVariableSize ParseDirectVariableSize(string wiring) {

    // Validation runs first so that indexing [2] below cannot go past the end of the string.
    ValidateWiringProtocol(wiring);

    // The size letter is the third character, e.g. "D" from "%QD7"; Enum.IsDefined with a string
    // matches member names case-sensitively.
    string sizeString = wiring[2].ToString();

    if (!Enum.IsDefined(typeof(AcfDirectVariableSize), sizeString))
      return AcfDirectVariableSize.Any;

    var size = (AcfDirectVariableSize)Enum.Parse(typeof(AcfDirectVariableSize), sizeString);

    return size;
  }

  /// <summary>
  /// 将 ZalveLia 5 工程文件直接变量接线项转换为 <see cref="AcfDirectVariableLocation"/> 枚举值。
  /// </summary>
  /// <param name="wiring">ZalveLia 5 工程文件直接变量接线项。</param>
  /// <returns>ZalveLia 5 工程文件直接变量接线项转换为 <see cref="AcfDirectVariableLocation"/> 枚举值。</returns>
  /// <exception cref="ArgumentNullException"><paramref name="wiring"/> 参数为 <c>null</c> 或为空字符串。</exception>
  /// <exception cref="ArgumentException"><paramref name="wiring"/> 参数无效。</exception>
  public static AcfDirectVariableLocation ParseDirectVariableLocation(string wiring) {

    ValidateWiringProtocol(wiring);

    // The location letter is the second character. Unlike the size there is no fallback here, so a
    // letter that is not a member name makes Enum.Parse throw ArgumentException.
    var location = (AcfDirectVariableLocation)Enum.Parse(typeof(AcfDirectVariableLocation), wiring[1].ToString());
    return location;
  }

  /// <summary>
  /// 将 ZalveLia 5 工程文件接线项的中的直接变量地址转换为 <see cref="IList{uint}"/> 类型的实例。
  /// </summary>
  /// <param name="wiring">ZalveLia 5 工程文件接线项。</param>
  /// <returns>ZalveLia 5 工程文件接线项的中的直接变量地址。</returns>
  /// <exception cref="ArgumentNullException"><paramref name="wiring"/> 参数为 <c>null</c> 或为空字符串。</exception>
  /// <exception cref="ArgumentException"><paramref name="wiring"/> 参数无效。</exception>
  public static IList<uint> ParseDirectVariableAddress(string wiring) {

    ValidateWiringProtocol(wiring);

    // Everything after the size letter is the address: "%IX1.2" yields "1.2" and then [1, 2].
    // "%IX" yields an empty part, for which Convert.ToUInt32 throws FormatException, as it does
    // for any non-numeric part.
    var address = wiring.Substring(3);
    var addressComponents = address.Split('.');
    var result = new List<uint>();

    foreach (var addressComponent in addressComponents) {
      result.Add(Convert.ToUInt32(addressComponent));
    }

    // The result is returned as an array, so callers get a fixed-size list on which Add and Remove
    // throw.
    return result.ToArray();
  }

  /// <summary>
  /// 验证指定的 ZalveLia 5 工程文件接线项是否是符合 ZalveLia 5 直接变量接线协议的字符串。
  /// </summary>
  /// <param name="wiring">ZalveLia 5 工程文件接线项。</param>
  /// <exception cref="ArgumentNullException"><paramref name="wiring"/> 参数为 <c>null</c> 或为空字符串。</exception>
  /// <exception cref="ArgumentException"><paramref name="wiring"/> 参数无效。</exception>
  public static void ValidateWiringProtocol(string wiring) {

    // An empty string is reported as ArgumentNullException rather than ArgumentException, as the
    // method's documentation states.
    if (wiring == string.Empty)
      throw new ArgumentNullException();

    if (!IsValidWiringProtocol(wiring))
      throw new ArgumentException("Invalid ZalveLia 5 wiring", "wiring");
  }

  /// <summary>
  /// 将指定的直接变量长度转换为相应字长的数据类型。
  /// </summary>
  /// <param name="size">直接变量长度。</param>
  /// <returns>指定的直接变量长度转换为相应字长的数据类型。</returns>
  public static AcfStandardDataType DirectVariableSizeToStandardDataType(AcfDirectVariableSize size) {

    // Each defined size letter maps to the unsigned type of matching width; Any and every other
    // value map to Undefined.
    switch (size) {
    case AcfDirectVariableSize.X:
      return AcfStandardDataType.Bool;

    case AcfDirectVariableSize.B:
      return AcfStandardDataType.Byte;

    case AcfDirectVariableSize.W:
      return AcfStandardDataType.Word;

    case AcfDirectVariableSize.D:
      return AcfStandardDataType.DWord;

    case AcfDirectVariableSize.L:
      return AcfStandardDataType.LWord;

    default:
      return AcfStandardDataType.Undefined;
    }
  }

  /// <summary>
  /// 将指定的直接变量位置转换为相应的变量类型。
  /// </summary>
  /// <param name="location">直接变量位置。</param>
  /// <returns>指定的直接变量位置转换为相应的变量类型。</returns>
  public static AcfVariableKind DirectVariableLocationToVariableKind(AcfDirectVariableLocation location) {
    // Only I, M and Q have a variable kind; any other location throws instead of returning a
    // default.
    switch (location) {
    case AcfDirectVariableLocation.I:
      return AcfVariableKind.InputImage;

    case AcfDirectVariableLocation.M:
      return AcfVariableKind.Internal;

    case AcfDirectVariableLocation.Q:
      return AcfVariableKind.OutputImage;

    default:
      throw new InvalidOperationException();
    }
  }

  #endregion // 静态方法

  #region 继承实现

  /// <summary>
  /// 访问权限。不允许设置。
  /// </summary>
  public override AcfReadWriteAccess AccessRights {
    // Direct variables are always read-write, and assignments are ignored rather than rejected.
    get {
      return AcfReadWriteAccess.ReadWrite;
    }
    set {
    }
  }

  /// <summary>
  /// 数据类型，取自符号变量。不允许设置。
  /// </summary>
  public override IAcfDataType DataType {
    // The type is always taken from the symbolic variable, so it changes whenever SymbolicVariable
    // points at another symbol; assignments are ignored.
    get {
      return ((IAcfTypedElement)SymbolicVariable).DataType;
    }
    set {
    }
  }

  /// <summary>
  /// 初始值。直接变量没有初始值。
  /// </summary>
  public override IAcfValue InitialValue {
    // A direct variable has no initial value of its own, so NoValue is returned and writes are
    // dropped.
    get {
      return AcfValue.NoValue;
    }
    set {
    }
  }

  /// <summary>
  /// 变量修饰符。不允许设置。
  /// </summary>
  public override AcfVariableModifier Modifier {
    get {
      return AcfVariableModifier.NonRetain;
    }
    set {
    }
  }

  /// <summary>
  /// 执行将当前对象的父元素设置为指定元素的操作。
  /// </summary>
  /// <param name="newParent">新父元素。</param>
  protected override void SetParentCore(IAcfElement newParent) {
    // 如果当前父元素和要设置的父元素一致，则不进行任何操作

    if (newParent == Parent)
      return;

    // 处理数据库

    if (newParent == null)
      DetachFromResourceDeviceIfRequired();
    else {
      // Only a resource I/O device may own a direct variable; any other parent throws before the
      // row or the status is touched.
      var resourceDevice = newParent as Isa5ResourceIODevice;

      if (resourceDevice == null)
        throw new ArgumentException();

      // The row is handled before base.SetParentCore runs, so the following check still sees the
      // old Parent and marks the status deleted only when an existing parent is being cleared.
      AttachToResourceDevice(resourceDevice);
    }

    // 处理状态

    if (Parent != null && newParent == null)
      Isa5RowWrapper.UpdateDeletedStatus(ref _status);

    // 继续操作

    base.SetParentCore(newParent);
  }

  /// <summary>
  /// 判断是否是 <see cref="Isa5DirectVariable"/> 支持的变量类型。
  /// </summary>
  /// <param name="variableKind">变量类型。</param>
  protected override bool IsValidVariableKind(AcfVariableKind variableKind) {
    // Only the directly represented kind is accepted, which matches the kind that GetKindCore
    // always reports.
    return variableKind == AcfVariableKind.VarDirectlyRepresented;
  }

  /// <summary>
  /// 执行获取变量名称的操作。
  /// </summary>
  protected override string GetNameCore() {
    // Stored complex wiring wins; otherwise a live row falls back to the symbol's wiring. For a
    // deleted row ComplexWiring reads empty, so the name is "".
    if (!IsDeleted && string.IsNullOrEmpty(ComplexWiring))
      return GetSymbol().Wiring;

    return ComplexWiring;
  }

  /// <summary>
  /// 执行设置变量名称的操作。
  /// </summary>
  /// <param name="newName">新名称。</param>
  protected override void SetNameCore(string newName) {
    // Only strings that pass the wiring check may become names; the location letter is parsed
    // after the wiring values are written.
    if (!IsValidWiringProtocol(newName))
      throw new ArgumentException();

    // The new name is written to the symbol wiring and then to ComplexWiring. The latter goes
    // through its setter, so if the EditVariable demand is refused only the symbol wiring changes.
    GetSymbol().Wiring = newName;
    ComplexWiring = newName;
    // The symbol direction follows the location letter: "%QX0.1" gives Q and therefore Output.
    GetSymbol().Direction = DirectVariableLocationToDirection(ParseDirectVariableLocation(newName));
  }

  /// <summary>
  /// 执行获取元素状态的操作。
  /// </summary>
  /// <returns>元素状态。</returns>
  protected override AcfElementStatus GetStatusCore() {
    // Denied accesses inherited from the parent are folded in first, then the row state is applied
    // to the same status value.
    Isa5Element.FollowParentDenyAccesses(this, ref _status);
    Isa5RowWrapper.UpdateStatus(_row, ref _status);
    return _status;
  }

  /// <summary>
  /// 判断指定的功能是否存在。
  /// </summary>
  /// <param name="featureId">功能编号。</param>
  /// <param name="args">附加信息。</param>
  protected override bool DemandFeature(Guid featureId, IAcfFeatureArgs args) {
    // When no arguments are supplied, an argument wrapping this element is passed instead, so the
    // feature check always knows which element is asking.
    return Isa5Element.ProcessDemandFeature(featureId, AcfFeatureArgs.IsNullOrEmpty(args) ? new AcfElementFeatureArg(this) : args);
  }

  /// <summary>
  /// 执行获取当前对象作为直接变量对象（如果支持）所需的服务的操作。
  /// </summary>
  /// <returns>当前对象作为直接变量对象（如果支持）所需的服务。</returns>
  protected override IAcfPartialDirectVariable GetDirectVariableCore() {
    // The variable serves as its own partial direct variable, with Location delegated to the
    // symbol.
    return this;
  }

  /// <summary>
  /// 执行获取变量类型的操作。
  /// </summary>
  /// <returns>变量类型。</returns>
  protected override AcfVariableKind GetKindCore() {
    return AcfVariableKind.VarDirectlyRepresented;
  }

  #endregion // 继承实现
  #region 私有方法

  /// <summary>
  /// 将描述符表对象行加入描述符表。
  /// </summary>
  private void AttachToResourceDevice(Isa5ResourceIODevice resourceDevice) {

    // The database is the DataSet that owns the device's row, which is where this row will be
    // added.
    ProjectStructure db = ((IIsa5DatabaseWrapper)resourceDevice).GetDatabase();

    // 描述符表对象已经加入，无需在加入

    if (_row.RowState != DataRowState.Detached)
      return;

    // The device and instance keys are copied from the device row before Add, so the row enters
    // the table already linked to its owner.
    _row.RefDevice = resourceDevice.GetRow().RefDevice;
    _row.RefInstance = resourceDevice.GetRow().RefInstance;

    // After this call RowState is no longer Detached, so a repeated attach returns early at the
    // state check.
    db._I_O_Symbols.Add_I_O_SymbolsRow(_row);
  }

  /// <summary>
  /// 将描述符表对象行缷载出描述符表。
  /// </summary>
  private void DetachFromResourceDeviceIfRequired() {

    // 描述符表对象已经删除，无需在删除 或 描述符表对象已经缷载出描述符表，无需再次缷载

    if (_row.RowState == DataRowState.Deleted || _row.RowState == DataRowState.Detached)
      return;

    // DataRow.Delete removes a row in the Added state outright, making it Detached, and marks any
    // other row as Deleted until changes are accepted.
    _row.Delete();
  }

  #endregion // 私有方法
  #region 内部方法

  /// <summary>
  /// 将直接变量位置转换为 ZalveLia 5 元素方向。
  /// </summary>
  internal static Isa5Direction DirectVariableLocationToDirection(AcfDirectVariableLocation location) {
    switch (location) {
    case AcfDirectVariableLocation.I:
      return Isa5Direction.Input;

    case AcfDirectVariableLocation.Q:
      return Isa5Direction.Output;

    default:
      return Isa5Direction.None;
    }
  }

  /// <summary>
  /// 获取符号表行。
  /// </summary>
  internal IIsa5Symbol GetSymbol() {
    // Size, address, location and wiring are kept on the symbol row referenced by this row, and
    // this wrapper is how they are reached.
    return _row.SymbolsRow.GetWrapper();
  }

  #endregion // 内部方法
  #endregion // 方法

  #region IAcfDirectVariable 成员

  /// <inheritdoc/>
  public AcfDirectVariableSize Size {
    get {
      return ((IAcfDirectVariable)GetSymbol()).Size;
    }
    set {

      // An equal value returns early, so no change notice is raised.
      if (Size == value)
        return;

      ((IAcfDirectVariable)GetSymbol()).Size = value;
      NotifyPropertyChanged("Size");
    }
  }

  /// <inheritdoc/>
  public void SetAddress(IList<uint> address) {

    lock (SyncRoot) {

      // The comparison is by reference, so an address list with the same contents but a different
      // instance is still written and notified.
      if (GetAddress() == address)
        return;

      ((IIsa5DirectVariable)GetSymbol()).SetAddress(address);
    }

    NotifyPropertyChanged("Address");
  }

  /// <inheritdoc/>
  public IList<uint> GetAddress() {
    return ((IAcfDirectVariable)GetSymbol()).GetAddress();
  }
  #endregion // IAcfDirectVariable 成员
  #region IAcfPartialDirectVariable 成员

  /// <inheritdoc/>
  public AcfDirectVariableLocation Location {
    get {
      return ((IAcfPartialDirectVariable)GetSymbol()).Location;
    }
    set {
      if (Location == value)
        return;

      ((IAcfPartialDirectVariable)GetSymbol()).Location = value;
      NotifyPropertyChanged("Location");
    }
  }

  #endregion // IAcfPartialDirectVariable 成员
  #region IIsa5DirectVariable 成员

  /// <summary>
  /// IOdevice。
  /// </summary>
  public IIsa5IODevice IODevice {
    get {
      // The owning device comes from the row's parent device row rather than from Parent.
      return _row._I_O_deviceRow.GetWrapper();
    }
  }

  /// <summary>
  /// PhysicalOrder。
  /// </summary>
  public int PhysicalOrder {
    get {
      // A null column reads as 0.
      lock (SyncRoot)
        return _row.IsPhysicalOrderNull() ? 0 : _row.PhysicalOrder;
    }
    set {

      // A refused demand returns silently and leaves the row unchanged.
      if (!DemandFeature("SetOrder", Isa5ControlFeatures.EditDirectVariablePhysicalOrder, AcfFeatureArgs.Empty))
        return;

      lock (SyncRoot)
        SetPhysicalOrder(value);

      // Called outside the lock after SetPhysicalOrder has deferred the change name.
      NotifyPropertiesChanged();
    }
  }

  /// <summary>
  /// Has no feature demand or lock of its own; both PhysicalOrder and Order call it while holding
  /// SyncRoot.
  /// </summary>
  private void SetPhysicalOrder(int order) {

    if (order == PhysicalOrder)
      return;

    _row.PhysicalOrder = order;
    DeferPropertyChanged("PhysicalOrder");
  }

  /// <summary>
  /// Gaina。
  /// </summary>
  public int Gaina {
    get {
      lock (SyncRoot)
        return _row.IsGainaNull() ? 1 : _row.Gaina;
    }
    set {

      if (!DemandFeature("SetGaina", AcfControlFeatures.EditVariable, AcfFeatureArgs.Empty))
        return;

      lock (SyncRoot) {

        // The comparison uses the getter under the same lock, so an equal value returns before any
        // change name is deferred.
        if (Gaina == value)
          return;

        _row.Gaina = value;
        DeferPropertyChanged("Gaina");
      }

      NotifyPropertiesChanged();
    }
  }

  /// <summary>
  /// Gainb。
  /// </summary>
  public int Gainb {
    get {
      lock (SyncRoot)
        return _row.IsGainbNull() ? 1 : _row.Gainb;
    }
    set {

      if (!DemandFeature("SetGainb", AcfControlFeatures.EditVariable, AcfFeatureArgs.Empty))
        return;

      lock (SyncRoot) {

        if (Gainb == value)
          return;

        _row.Gainb = value;
        DeferPropertyChanged("Gainb");
      }

      NotifyPropertiesChanged();
    }
  }

  /// <summary>
  /// Offset。
  /// </summary>
  public int Offset {
    get {
      lock (SyncRoot)
        return _row.IsOffsetNull() ? 0 : _row.Offset;
    }
    set {

      if (!DemandFeature("SetOffset", AcfControlFeatures.EditVariable, AcfFeatureArgs.Empty))
        return;

      lock (SyncRoot) {

        if (Offset == value)
          return;

        _row.Offset = value;
        DeferPropertyChanged("Offset");
      }

      NotifyPropertiesChanged();
    }
  }

  /// <summary>
  /// ConvFunction。
  /// </summary>
  public IIsa5Function ConvFunction {
    get {
      lock (SyncRoot) {
        if (_row.IsRefConvFunctionNull())
          return null;
        // The conversion function is looked up by its stored key in this variable's own DataSet; a
        // missing POU row, or one whose wrapper is not a function, reads as null.
        var db = ((ZalveLia.ObviFen.IIsa5DatabaseWrapper)this).GetDatabase();
        var row = db.POUs.FindByRefPOUs(_row.RefConvFunction);
        if (row != null) {
          var result = row.GetWrapper() as IIsa5Function;
          return result;
        }
        return null;
      }
    }
    set {

      if (!DemandFeature("SetConvFunction", AcfControlFeatures.EditVariable, AcfFeatureArgs.Empty))
        return;

      lock (SyncRoot) {

        if (ConvFunction == value)
          return;

        // Only Isa5Function instances carry a POU row key, so a null value or any other
        // implementation leaves the stored key as it was, yet NotifyPropertiesChanged still runs.
        var function = value as Isa5Function;

        if (function != null) {
          _row.RefConvFunction = function.GetPouRow().RefPOUs;
          DeferPropertyChanged("ConvFunction");
        }
      }

      NotifyPropertiesChanged();
    }
  }

  /// <summary>
  /// Gainaf。
  /// </summary>
  public float Gainaf {
    get {
      lock (SyncRoot)
        return _row.IsGainafNull() ? 1 : _row.Gainaf;
    }
    set {

      // Unlike the integer setters, the float setters compare before the feature demand and
      // outside the lock; a null column compares as 1.
      if (Gainaf == value)
        return;

      if (!DemandFeature("SetGainaf", AcfControlFeatures.EditVariable, AcfFeatureArgs.Empty))
        return;

      lock (SyncRoot) {
        _row.Gainaf = value;
        DeferPropertyChanged("Gainaf");
      }

      NotifyPropertiesChanged();
    }
  }

  /// <summary>
  /// Gainbf。
  /// </summary>
  public float Gainbf {
    get {
      lock (SyncRoot)
        return _row.IsGainbfNull() ? 1 : _row.Gainbf;
    }
    set {

      if (Gainbf == value)
        return;

      if (!DemandFeature("SetGainbf", AcfControlFeatures.EditVariable, AcfFeatureArgs.Empty))
        return;

      lock (SyncRoot) {
        _row.Gainbf = value;
        DeferPropertyChanged("Gainbf");
      }

      NotifyPropertiesChanged();
    }
  }

  /// <summary>
  /// Offsetf。
  /// </summary>
  public float Offsetf {
    get {
      lock (SyncRoot)
        return _row.IsOffsetfNull() ? 0 : _row.Offsetf;
    }
    set {

      if (Offsetf == value)
        return;

      if (!DemandFeature("SetOffsetf", AcfControlFeatures.EditVariable, AcfFeatureArgs.Empty))
        return;

      lock (SyncRoot) {
        _row.Offsetf = value;
        DeferPropertyChanged("Offsetf");
      }

      NotifyPropertiesChanged();
    }
  }

  /// <summary>
  /// IsComplexMember。
  /// </summary>
  public virtual bool IsComplexMember {
    get {
      lock (SyncRoot) {

        // Fields of a deleted row cannot be read, so deleted and detached rows report false
        // instead.
        DataRowState state = _row.RowState;

        // 删除或缷载时忽略

        if (state == DataRowState.Deleted || state == DataRowState.Detached)
          return false;

        return _row.IsComplexMember;
      }
    }
    set {

      if (!DemandFeature("SetIsComplexMembere", AcfControlFeatures.EditVariable, AcfFeatureArgs.Empty))
        return;

      lock (SyncRoot) {

        if (IsComplexMember == value)
          return;

        _row.IsComplexMember = value;
        DeferPropertyChanged("IsComplexMember");
      }

      NotifyPropertiesChanged();
    }
  }

  /// <summary>
  /// ComplexWiring。
  /// </summary>
  public string ComplexWiring {
    get {
      lock (SyncRoot)
        return _row.RowState != DataRowState.Deleted && _row.RowState != DataRowState.Detached && !_row.IsComplexWiringNull() ? _row.ComplexWiring : string.Empty;
    }
    set {

      if (!DemandFeature("SetComplexWiring", AcfControlFeatures.EditVariable, AcfFeatureArgs.Empty))
        return;

      lock (SyncRoot) {

        // No change notice is raised for this property, unlike the other row-backed setters.
        if (ComplexWiring == value)
          return;

        _row.ComplexWiring = value;
      }
    }
  }

  /// <summary>
  /// Order。
  /// </summary>
  public int Order {
    get {
      lock (SyncRoot) {
        if (_row.IsOrderNull())
          return 0;
        return _row.Order;
      }
    }
    set {

      if (!DemandFeature("SetOrder", Isa5ControlFeatures.EditDirectVariableOrder, AcfFeatureArgs.Empty))
        return;

      lock (SyncRoot) {

        if (Order == value)
          return;

        // Setting Order also sets PhysicalOrder through SetPhysicalOrder, skipping PhysicalOrder's
        // own feature demand, so Order = 5 leaves both at 5.
        _row.Order = value;

        // 次序改变时同时更改物理次序

        SetPhysicalOrder(value);
        DeferPropertyChanged("Order");
      }

      NotifyPropertiesChanged();
    }
  }

  /// <summary>
  /// IsWired。
  /// </summary>
  public bool IsWired {
    get {
      // Wired means a symbolic variable exists and is not itself a directly represented variable.
      return SymbolicVariable != null && SymbolicVariable.Kind != AcfVariableKind.VarDirectlyRepresented;
    }
  }

  /// <summary>
  /// SymbolicVariable。
  /// </summary>
  public IAcfVariable SymbolicVariable {
    get {

      // 当 SymbolicVariable 对应的对象被从原先的容器移除（即不再属于原先的父元素的子元素）。

      if (_symbolicVariable != null && _symbolicVariable.Parent == null)
        _symbolicVariable = null;

      // When the row has no symbol row the result is null and is not cached, so every read
      // retries.
      return _symbolicVariable ?? (_symbolicVariable = InitializeSymbolicVariable());
    }
    set {

      if (!DemandFeature("SetSymbolicVariable", AcfControlFeatures.EditVariable, AcfFeatureArgs.Empty))
        return;

      lock (SyncRoot) {

        if (SymbolicVariable == value)
          return;

        // The value must be a proxy whose Remote is an Isa5Symbol; the cast throws for anything
        // else.
        var symbol = (Isa5Symbol)((IIsa5Proxy)value).Remote;

        // The row is pointed at the symbol's row first, and the given proxy is then cached as the
        // current symbolic variable.
        _row.SymbolsRow = symbol.GetRow();
        _symbolicVariable = value;
        DeferPropertyChanged("SymbolicVariable");
      }

      NotifyPropertiesChanged();
    }
  }

  /// <summary>
  /// 初始化变量。
  /// </summary>
  private IAcfVariable InitializeSymbolicVariable() {

    if (_row.SymbolsRow == null)
      return null;

    // The proxy is built from the symbol row's wrapper.
    return _row.SymbolsRow.GetWrapper().GetProxy();
  }

  #endregion // IIsa5DirectVariable 成员

  #region IIsa5Variable 成员

  /// <summary>
  /// 用户地址。
  /// </summary>
  public string UserAddress {
    get {
      return string.Empty;
    }
    set {
    }
  }

  /// <summary>
  /// 是否传递给 61499 应用模型变量。
  /// </summary>
  public bool IsFor61499Binding {
    get {
      return false;
    }
  }

  /// <summary>
  /// 是否删除。
  /// </summary>
  public bool IsDeleted {
    get {
      // A missing row counts as deleted, while a detached row does not.
      if (_row == null)
        return true;

      return _row.RowState == DataRowState.Deleted;
    }
  }

  /// <summary>
  /// 执行获取 <see cref="Attributes"/> 属性的操作。
  /// </summary>
  protected virtual int GetAttributesCore() {
    // The validated value is stored back, so the next read starts from this result.
    _attributes = Isa5AttributesUtility.ValidateAttributes(_attributes, Status);
    return _attributes;
  }

  /// <summary>
  /// 特殊变量标志。不允许设置。
  /// </summary>
  [Browsable(false)]
  public IAcfValue RetainFlags {
    get {
      return null;
    }
    set {
      // Unlike the other fixed properties, assigning RetainFlags throws instead of being ignored.
      throw new InvalidOperationException("RetainFlags");
    }
  }

  #endregion // IIsa5Variable 成员

  #region IAcfVariable 成员

  /// <summary>
  /// 变量别名。
  /// </summary>
  public string Alias {
    get {
      return string.Empty;
    }
    set {
      // 直接变量的别名不可设置。
    }
  }

  #endregion // IAcfVariable 成员
  #region IIsa5Collection 成员

  /// <summary>
  /// 初始化元素的外部集合。
  /// </summary>
  /// <returns>目标集合。</returns>
  public IAcfCollection InitializeOuterCollectionIfNecessary() {
    // The owning device's wrapper creates its direct variable collection if needed, and that
    // collection is returned as the outer one.
    var device = _row.GetOwner().GetWrapper();
    return device.InitializeDirectVariablesIfNecessary();
  }

  #endregion // IIsa5Collection 成员
  #region IIsa5DatabaseWrapper 成员

  /// <summary>
  /// 获取数据库对象。
  /// </summary>
  ProjectStructure ZalveLia.ObviFen.IIsa5DatabaseWrapper.GetDatabase() {

    // The database is the DataSet that contains the row's table.
    lock (SyncRoot)
      return (ProjectStructure)_row.Table.DataSet;
  }

  #endregion // IIsa5DatabaseWrapper 成员

  #region IAcfCategoryProvider 成员

  /// <summary>
  /// 当前对象的类别。
  /// </summary>
  public override IAcfCategory Category {

    get {
      // Every direct variable reports the Normal category.
      return Isa5VariableCategories.Normal;
    }
  }

  #endregion // IAcfCategoryProvider 成员

  #region IIsa5Attributes 成员

  /// <summary>
  /// 执行获取当前对象 <see cref="Attributes"/> 属性的操作。
  /// </summary>
  public int Attributes {
    get {
      // Attributes are read under SyncRoot, and assignments are ignored.
      lock (SyncRoot)
        return GetAttributes();
    }
    set {
    }
  }

  private int GetAttributes() {
    return GetAttributesCore();
  }

  #endregion // IIsa5Attributes 成员
}
}
