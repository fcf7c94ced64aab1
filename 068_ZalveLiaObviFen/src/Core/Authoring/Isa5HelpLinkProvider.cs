/*
 * Maps an authoring element, given as a CLR type plus a key object, to a help topic identifier
 * string. `GetHelpLink` walks the ordered (type, resolver) pairs produced by `Dispatchs`, picks
 * the first pair whose type is assignable from the element type, and retries with an exact type
 * match when that resolver gives an empty answer. Each resolver returns one of three things: a
 * fixed topic, a lookup of an enum key in one of the static dictionaries, or a lookup of the key's
 * `ToString()` text in a name-keyed dictionary. The only shared state is the set of static tables,
 * which the code only reads. Every miss ends as `string.Empty` rather than null.
 */
namespace ZalveLia.ObviFen.Core.Authoring
{
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Control.Iec61131;
    using ZalveLia.Acf.Control.Imperative.Ld;
    using ZalveLia.Acf.Control.Imperative.Sfc;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.ObviFen;
    using ZalveLia.ObviFen.Control.Imperative;
    using ZalveLia.ObviFen.Control.Imperative.Fbd;
    using ZalveLia.ObviFen.Control.Imperative.Ld;
    using ZalveLia.Workbench.Aam.BlockSelector;
    using ZalveLia.Workbench.Aam.Dictionary;
    using ZalveLia.Workbench.DocumentGenerator;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Holds no instance fields, so one instance or many behave the same. The two public methods
    /// are virtual, which lets a subclass replace the lookup while the static tables and resolvers
    /// stay shared.
    /// </summary>
    public class Isa5HelpLinkProvider : IAcfHelpLinkProvider
    {
        /// <summary>
        /// Read only by `GetFBDCoilHelpLink`, through `TryGetValue` on the boxed modifier. A
        /// modifier with no entry here resolves to an empty string, and `GetHelpLink` then retries
        /// with an exact type match.
        /// </summary>
        public static readonly Dictionary<AcfCoilModifier, string> FBDCoilDictionnary = new Dictionary<AcfCoilModifier, string> { { AcfCoilModifier.Coil, "Coll_ISa5_acf.fbd_ISa5.direct_coil" }, { AcfCoilModifier.NegatedCoil, "Coll_ISa5_acf.fbd_ISa5.reverse_coil" }, { AcfCoilModifier.PositiveTransitionSensingCoil, "Coll_ISa5_acf.ldr_ISa5.pulse_rising_edge_coil" }, { AcfCoilModifier.NegativeTransitionSensingCoil, "Coll_ISa5_acf.ldr_ISa5.pulse_falling_edge_coil" }, { AcfCoilModifier.SetCoil, "Coll_ISa5_acf.fbd_ISa5.set_coil" }, { AcfCoilModifier.ResetCoil, "Coll_ISa5_acf.fbd_ISa5.reset_coil" } };
        /// <summary>
        /// Covers four contact modifiers and is read only by `GetFBDContactHelpLink`. Any other
        /// `AcfContactModifier` value resolves to an empty string.
        /// </summary>
        public static readonly Dictionary<AcfContactModifier, string> FBDContactDictionnary = new Dictionary<AcfContactModifier, string> { { AcfContactModifier.OpenedContact, "Coll_ISa5_acf.fbd_ISa5.direct_contact" }, { AcfContactModifier.ClosedContact, "Coll_ISa5_acf.fbd_ISa5.reverse_contact" }, { AcfContactModifier.PositiveTransitionSensingContact, "Coll_ISa5_acf.fbd_ISa5.pulse_rising_edge_contact" }, { AcfContactModifier.NegativeTransitionSensingContact, "Coll_ISa5_acf.fbd_ISa5.pulse_falling_edge_contact" } };
        /// <summary>
        /// Ladder counterpart of the FBD coil table, read only by `GetLDCoilHelpLink` for
        /// `Isa5QLDCoil` elements. The keys are the same six modifiers.
        /// </summary>
        public static readonly Dictionary<AcfCoilModifier, string> LDCoilDictionnary = new Dictionary<AcfCoilModifier, string> { { AcfCoilModifier.Coil, "Coll_ISa5_acf.ldr_ISa5.direct_coil" }, { AcfCoilModifier.NegatedCoil, "Coll_ISa5_acf.ldr_ISa5.reverse_coil" }, { AcfCoilModifier.PositiveTransitionSensingCoil, "Coll_ISa5_acf.ldr_ISa5.pulse_rising_edge_coil" }, { AcfCoilModifier.NegativeTransitionSensingCoil, "Coll_ISa5_acf.ldr_ISa5.pulse_falling_edge_coil" }, { AcfCoilModifier.SetCoil, "Coll_ISa5_acf.ldr_ISa5.set_coil" }, { AcfCoilModifier.ResetCoil, "Coll_ISa5_acf.ldr_ISa5.reset_coil" } };
        /// <summary>
        /// Ladder counterpart of the FBD contact table, read only by `GetLDContactHelpLink` for
        /// `Isa5QLDContact` elements.
        /// </summary>
        public static readonly Dictionary<AcfContactModifier, string> LDContactDictionnary = new Dictionary<AcfContactModifier, string> { { AcfContactModifier.OpenedContact, "Coll_ISa5_acf.ldr_ISa5.direct_contact" }, { AcfContactModifier.ClosedContact, "Coll_ISa5_acf.ldr_ISa5.reverse_contact" }, { AcfContactModifier.PositiveTransitionSensingContact, "Coll_ISa5_acf.ldr_ISa5.pulse_rising_edge_contact" }, { AcfContactModifier.NegativeTransitionSensingContact, "Coll_ISa5_acf.ldr_ISa5.pulse_falling_edge_contact" } };
        public static readonly Dictionary<string, string> Dictionary = new Dictionary<string, string> { { "definedwords_grid", "Coll_ISa5_acf.dct_ISa5.defined_words_grid" }, { "dictionary", "Coll_ISa5_acf.dct_ISa5.dictionary" } };
        /// <summary>
        /// Looked up by the key's `ToString()` text through the dictionary overload of
        /// `GetHelpLink`, using the default case-sensitive string comparer. A tree-node key must
        /// therefore render exactly as one of these names; for example, "ProjectNode" gives the
        /// creating-a-project topic, while "projectnode" gives an empty string.
        /// </summary>
        public static readonly Dictionary<string, string> AcfTreeNodes = new Dictionary<string, string> {
            {"ProjectNode","Coll_ISa5_acf.cam_ISa5.creating_a_project"},
            {"ResourceNode","Coll_ISa5_acf.cam_ISa5.resources"},
            {"FunctionsNode","Coll_ISa5_acf.cam_ISa5.functions"},
            {"FunctionBlocksNode","Coll_ISa5_acf.cam_ISa5.function_blocks"},
            {"ConfigNode","Coll_ISa5_acf.cam_ISa5.devices"},
            {"ResLibNode","VS.SolutionExplorer"},
            {"ProgramsNode","Coll_ISa5_acf.cam_ISa5.programs"},
            {"DataTypeNode","Coll_ISa5_acf.lrf_ISa5.data_types"},
            {"ISaVIEWNode","Coll_ACP_Help.isv.isaview"},
        };

        /// <summary>
        /// Entries mapped to an empty string act like missing keys. `GetHelpLink` treats an empty
        /// resolver result as no answer and goes on to its exact-type retry.
        /// </summary>
        public static readonly Dictionary<Isa5Language, string> Isa5Languages = new Dictionary<Isa5Language, string> {
            {Isa5Language.SFC, "Coll_ISa5_acf.sfc_ISa5.sfc_language"},
            {Isa5Language.ST, "Coll_ISa5_acf.stx_ISa5.st_language"},
            {Isa5Language.IL, ""},
            {Isa5Language.LD, "Coll_ISa5_acf.ldr_ISa5.ld_language"},
            {Isa5Language.FBD, "Coll_ISa5_acf.fbd_ISa5.fbd_language"},
            {Isa5Language.SB, ""},
            {Isa5Language.FFB, ""}
        };

        /// <summary>
        /// Read by `GetAcfLanguageKinds`. Kinds mapped to an empty string, like kinds with no entry
        /// at all, produce no topic from this table.
        /// </summary>
        public static readonly Dictionary<AcfLanguageContainerKind, string> AcfLanguageContainerKinds = new Dictionary<AcfLanguageContainerKind, string> {
            {AcfLanguageContainerKind.ST, "Coll_ISa5_acf.stx_ISa5.st_language"},
            {AcfLanguageContainerKind.ECC, "" },
            {AcfLanguageContainerKind.LD, "Coll_ISa5_acf.ldr_ISa5.ld_language"},
            {AcfLanguageContainerKind.FBD, "Coll_ISa5_acf.fbd_ISa5.fbd_language"},
            {AcfLanguageContainerKind.IEC61499, "Coll_ISa5_acf.iec_ISa5.iec_61499_language" },
            {AcfLanguageContainerKind.SAMA, "Coll_ISa5_acf.sama_ISa5.sama_language"},
            {AcfLanguageContainerKind.Sfc, "Coll_ISa5_acf.sfc_ISa5.sfc_language"},
            {AcfLanguageContainerKind.Sfc4020, ""},
            {AcfLanguageContainerKind.SingleJump4020, ""},
            {AcfLanguageContainerKind.MultiStepActions4020, ""},
        };

        /// <summary>
        /// Matched on the key's `ToString()` text, with case-sensitive comparison. Aliases share a
        /// topic: "UINT" and "WORD" both resolve to the unsigned-integer-or-word topic. "Word",
        /// however, misses and yields an empty string.
        /// </summary>
        public static readonly Dictionary<string, string> DataTypes = new Dictionary<string, string>() {
          {"BOOL","Coll_ISa5_acf.lrf_ISa5.boolean_data_type"},
          {"SINT","Coll_ISa5_acf.lrf_ISa5.short_integer_data_type"},
          {"USINT","Coll_ISa5_acf.lrf_ISa5.unsigned_short_integer_or_byte_data_type"},
          {"BYTE","Coll_ISa5_acf.lrf_ISa5.unsigned_short_integer_or_byte_data_type"},
          {"INT","Coll_ISa5_acf.lrf_ISa5.integer_data_type"},
          {"UINT","Coll_ISa5_acf.lrf_ISa5.unsigned_integer_or_word_data_type"},
          {"WORD","Coll_ISa5_acf.lrf_ISa5.unsigned_integer_or_word_data_type"},
          {"DINT","Coll_ISa5_acf.lrf_ISa5.double_integer_data_type"},
          {"UDINT","Coll_ISa5_acf.lrf_ISa5.unsigned_double_integer_or_double_word_data_type"},
          {"DWORD","Coll_ISa5_acf.lrf_ISa5.unsigned_double_integer_or_double_word_data_type"},
          {"LINT","Coll_ISa5_acf.lrf_ISa5.long_integer_data_type"},
          {"ULINT","Coll_ISa5_acf.lrf_ISa5.unsigned_long_integer_or_long_word_data_type"},
          {"LWORD","Coll_ISa5_acf.lrf_ISa5.unsigned_long_integer_or_long_word_data_type"},
          {"REAL","Coll_ISa5_acf.lrf_ISa5.real_data_type"},
          {"LREAL","Coll_ISa5_acf.lrf_ISa5.long_real_data_type"},
          {"TIME","Coll_ISa5_acf.lrf_ISa5.time_data_type"},
          {"DATE","Coll_ISa5_acf.lrf_ISa5.date_data_type"},
          {"STRING","Coll_ISa5_acf.lrf_ISa5.string_data_type"},
          {"SAFEBOOL","Coll_ISa5_acf.lrf_ISa5.safety_boolean_data_type"},
        };

        /// <summary>
        /// One table holds function, function-block and operator topics, all keyed by exact name
        /// text. Symbol keys such as "+" or "&lt;&gt;", and the space in "1 GAIN", must appear in
        /// the key's `ToString()` exactly. For example, key "TON" resolves to the lrsb ton topic
        /// and "+" to the addition topic.
        /// </summary>
        public static readonly Dictionary<string, string> Pous = new Dictionary<string, string>() {
          {"ABS","Coll_ISa5_acf.lrsf_ISa5.abs"},
          {"ACOS","Coll_ISa5_acf.lrsf_ISa5.acos"},
          {"AND_MASK","Coll_ISa5_acf.lrsf_ISa5.and_mask"},
          {"ASCII","Coll_ISa5_acf.lrsf_ISa5.ascii"},
          {"ASIN","Coll_ISa5_acf.lrsf_ISa5.asin"},
          {"ATAN","Coll_ISa5_acf.lrsf_ISa5.atan"},
          {"CHAR","Coll_ISa5_acf.lrsf_ISa5.char"},
          {"COS","Coll_ISa5_acf.lrsf_ISa5.cos"},
          {"CURRENT_ISA_DATE","Coll_ISa5_acf.lrsf_ISa5.current_isa_date"},
          {"DELETE","Coll_ISa5_acf.lrsf_ISa5.delete"},
          {"EXPT","Coll_ISa5_acf.lrsf_ISa5.expt"},
          {"FIND","Coll_ISa5_acf.lrsf_ISa5.find"},
          {"INSERT","Coll_ISa5_acf.lrsf_ISa5.insert"},
          {"LEFT","Coll_ISa5_acf.lrsf_ISa5.left"},
          {"LIMIT","Coll_ISa5_acf.lrsf_ISa5.limit"},
          {"LOG","Coll_ISa5_acf.lrsf_ISa5.log"},
          {"MAX","Coll_ISa5_acf.lrsf_ISa5.max"},
          {"MID","Coll_ISa5_acf.lrsf_ISa5.mid"},
          {"MIN","Coll_ISa5_acf.lrsf_ISa5.min"},
          {"MLEN","Coll_ISa5_acf.lrsf_ISa5.mlen"},
          {"MOD","Coll_ISa5_acf.lrsf_ISa5.mod"},
          {"MUX4","Coll_ISa5_acf.lrsf_ISa5.mux4"},
          {"MUX8","Coll_ISa5_acf.lrsf_ISa5.mux8"},
          {"NOT_MASK","Coll_ISa5_acf.lrsf_ISa5.not_mask"},
          {"ODD","Coll_ISa5_acf.lrsf_ISa5.odd"},
          {"OR_MASK","Coll_ISa5_acf.lrsf_ISa5.or_mask"},
          {"POW","Coll_ISa5_acf.lrsf_ISa5.pow"},
          {"RAND","Coll_ISa5_acf.lrsf_ISa5.rand"},
          {"REPLACE","Coll_ISa5_acf.lrsf_ISa5.replace"},
          {"RIGHT","Coll_ISa5_acf.lrsf_ISa5.right"},
          {"ROL","Coll_ISa5_acf.lrsf_ISa5.rol"},
          {"ROR","Coll_ISa5_acf.lrsf_ISa5.ror"},
          {"SEL","Coll_ISa5_acf.lrsf_ISa5.sel"},
          {"SET_PRIORITY","Coll_ISa5_acf.lrsf_ISa5.set_priority"},
          {"SHL","Coll_ISa5_acf.lrsf_ISa5.shl"},
          {"SHR","Coll_ISa5_acf.lrsf_ISa5.shr"},
          {"SIN","Coll_ISa5_acf.lrsf_ISa5.sin"},
          {"SQRT","Coll_ISa5_acf.lrsf_ISa5.sqrt"},
          {"SUB_DATE_DATE","Coll_ISa5_acf.lrsf_ISa5.sub_date_date"},
          {"TAN","Coll_ISa5_acf.lrsf_ISa5.tan"},
          {"TRUNC","Coll_ISa5_acf.lrsf_ISa5.trunc"},
          {"XOR_MASK","Coll_ISa5_acf.lrsf_ISa5.xor_mask"},
          {"AVERAGE","Coll_ISa5_acf.lrsb_ISa5.average"},
          {"BLINK","Coll_ISa5_acf.lrsb_ISa5.blink"},
          {"CMP","Coll_ISa5_acf.lrsb_ISa5.cmp"},
          {"CONNECT","Coll_ISa5_acf.lrsb_ISa5.connect"},
          {"CTD","Coll_ISa5_acf.lrsb_ISa5.ctd"},
          {"CTU","Coll_ISa5_acf.lrsb_ISa5.ctu"},
          {"CTUD","Coll_ISa5_acf.lrsb_ISa5.ctud"},
          {"DERIVATE","Coll_ISa5_acf.lrsb_ISa5.derivate"},
          {"F_TRIG","Coll_ISa5_acf.lrsb_ISa5.f_trig"},
          {"R_TRIG","Coll_ISa5_acf.lrsb_ISa5.r_trig"},
          {"RS","Coll_ISa5_acf.lrsb_ISa5.rs"},
          {"SR","Coll_ISa5_acf.lrsb_ISa5.sr"},
          {"SIG_GEN","Coll_ISa5_acf.lrsb_ISa5.sig_gen"},
          {"STACKINT","Coll_ISa5_acf.lrsb_ISa5.stackint"},
          {"TOF","Coll_ISa5_acf.lrsb_ISa5.tof"},
          {"TON","Coll_ISa5_acf.lrsb_ISa5.ton"},
          {"TP","Coll_ISa5_acf.lrsb_ISa5.tp"},
          {"URCV_S","Coll_ISa5_acf.lrsb_ISa5.urcv_s"},
          {"USEND_S","Coll_ISa5_acf.lrsb_ISa5.usend_s"},
          {"HYSTER","Coll_ISa5_acf.lrsb_ISa5.hyster"},
          {"INTEGRAL","Coll_ISa5_acf.lrsb_ISa5.integral"},
          {"LIM_ALRM","Coll_ISa5_acf.lrsb_ISa5.lim_alrm"},
          {"*","Coll_ISa5_acf.lrso_ISa5.multiplication"},
          {"+","Coll_ISa5_acf.lrso_ISa5.addition"},
          {"-","Coll_ISa5_acf.lrso_ISa5.subtraction"},
          {"/","Coll_ISa5_acf.lrso_ISa5.division"},
          {"1 GAIN","Coll_ISa5_acf.lrso_ISa5.1_gain"},
          {"AND","Coll_ISa5_acf.lrso_ISa5.and"},
          {"ANY_TO_BOOL","Coll_ISa5_acf.lrso_ISa5.any_to_bool"},
          {"ANY_TO_SINT","Coll_ISa5_acf.lrso_ISa5.any_to_sint"},
          {"ANY_TO_USINT","Coll_ISa5_acf.lrso_ISa5.any_to_usint"},
          {"ANY_TO_BYTE","Coll_ISa5_acf.lrso_ISa5.any_to_byte"},
          {"ANY_TO_INT","Coll_ISa5_acf.lrso_ISa5.any_to_int"},
          {"ANY_TO_UINT","Coll_ISa5_acf.lrso_ISa5.any_to_uint"},
          {"ANY_TO_WORD","Coll_ISa5_acf.lrso_ISa5.any_to_word"},
          {"ANY_TO_DINT","Coll_ISa5_acf.lrso_ISa5.any_to_dint"},
          {"ANY_TO_UDINT","Coll_ISa5_acf.lrso_ISa5.any_to_udint"},
          {"ANY_TO_DWORD","Coll_ISa5_acf.lrso_ISa5.any_to_dword"},
          {"ANY_TO_LINT","Coll_ISa5_acf.lrso_ISa5.any_to_lint"},
          {"ANY_TO_ULINT","Coll_ISa5_acf.lrso_ISa5.any_to_ulint"},
          {"ANY_TO_LWORD","Coll_ISa5_acf.lrso_ISa5.any_to_lword"},
          {"ANY_TO_REAL","Coll_ISa5_acf.lrso_ISa5.any_to_real"},
          {"ANY_TO_LREAL","Coll_ISa5_acf.lrso_ISa5.any_to_lreal"},
          {"ANY_TO_TIME","Coll_ISa5_acf.lrso_ISa5.any_to_time"},
          {"ANY_TO_DATE","Coll_ISa5_acf.lrso_ISa5.any_to_date"},
          {"ANY_TO_STRING","Coll_ISa5_acf.lrso_ISa5.any_to_string"},
          {"=","Coll_ISa5_acf.lrso_ISa5.equal"},
          {">=","Coll_ISa5_acf.lrso_ISa5.greater_than_or_equal"},
          {">","Coll_ISa5_acf.lrso_ISa5.greater_than"},
          {"<=","Coll_ISa5_acf.lrso_ISa5.less_than_or_equal"},
          {"<","Coll_ISa5_acf.lrso_ISa5.less_than"},
          {"NEG","Coll_ISa5_acf.lrso_ISa5.neg"},
          {"NOT","Coll_ISa5_acf.lrso_ISa5.not"},
          {"<>","Coll_ISa5_acf.lrso_ISa5.not_equal"},
          {"OR","Coll_ISa5_acf.lrso_ISa5.or"},
          {"XOR","Coll_ISa5_acf.lrso_ISa5.xor"},
        };

        /// <summary>
        /// Resolution happens in two passes over `Dispatchs()`. The first pass takes the first
        /// entry whose key type is assignable from `elementType`, so a type that satisfies several
        /// keys gets the resolver listed earliest. Only if that resolver is absent or answers empty
        /// does the second pass look for an entry whose key equals `elementType` exactly. A null
        /// `elementType` matches neither pass and yields `string.Empty`.
        /// </summary>
        public virtual string GetHelpLink(Type elementType, object elementKey)
        {
            // `FirstOrDefault` on a sequence of `KeyValuePair` returns a default pair with a null
            // `Value` when nothing matches. The null checks below rely on that, not on an
            // exception.
            var dispatcher = Dispatchs().FirstOrDefault(k => { return k.Key.IsAssignableFrom(elementType); });
            // The resolver is invoked here and, if the result is not empty, invoked again on the
            // return below. Both calls see the same key. An empty answer from an interface-level
            // match is what triggers the exact-type retry.
            if (dispatcher.Value == null || string.IsNullOrEmpty(dispatcher.Value(elementKey)))
            {
                // The retry may find the same entry again, in which case it still returns empty.
                // It may also find nothing, in which case the default pair leads to `string.Empty`
                // below.
                dispatcher = Dispatchs().FirstOrDefault(k => object.Equals(k.Key, elementType));
            }
            if (dispatcher.Value != null)
            {
                return dispatcher.Value(elementKey);
            }
            return string.Empty;
        }

        /// <summary>
        /// Adapts the object-typed identifier to the typed overload and always wraps the result,
        /// even an empty one, in an `Isa5HelpLink` with topic format.
        /// </summary>
        public virtual IAcfHelpLinkedPart GetHelpLink(object elementID, object elementKey)
        {
            // A non-`Type` identifier becomes null through `as`. That null matches no dispatch
            // entry, so the wrapped value is then an empty string.
            var value = GetHelpLink(elementID as Type, elementKey);
            var format = AcfHelpLinkFormat.Topic;
            var result = new Isa5HelpLink(value, format);
            return result;
        }

        /// <summary>
        /// A fresh iterator is built on each enumeration, and `GetHelpLink` enumerates it up to
        /// twice per call. Order is significant because the first assignable key wins, so moving a
        /// more general interface above a more specific one changes which resolver answers. Most
        /// entries ignore their key and return a fixed topic.
        /// </summary>
        private static IEnumerable<KeyValuePair<Type, Func<object, string>>> Dispatchs()
        {
            yield return new KeyValuePair<Type, Func<object, string>>(typeof(IAcfPou), GetPouHelpLink);
            yield return new KeyValuePair<Type, Func<object, string>>(typeof(IAcfProgram), (object f1KeyWord) => { return "Coll_ISa5_acf.lrf_ISa5.programs"; });
            yield return new KeyValuePair<Type, Func<object, string>>(typeof(IAcfFunction), (object f1KeyWord) => { return "Coll_ISa5_acf.lrf_ISa5.functions"; });
            yield return new KeyValuePair<Type, Func<object, string>>(typeof(IAcfFunctionBlock), (object f1KeyWord) => { return "Coll_ACP_Help.bks.parameters_display"; });
            yield return new KeyValuePair<Type, Func<object, string>>(typeof(IAcfDataType), GetDataTypeHelpLink);
            yield return new KeyValuePair<Type, Func<object, string>>(typeof(IAcfStringType), (object f1KeyWord) => { return "Coll_ISa5_acf.lrf_ISa5.string_data_type"; });
            yield return new KeyValuePair<Type, Func<object, string>>(typeof(IAcfArrayType), (object f1KeyWord) => { return "Coll_ISa5_acf.dct_ISa5.arrays_grid"; });
            yield return new KeyValuePair<Type, Func<object, string>>(typeof(IAcfStructureType), (object f1KeyWord) => { return "Coll_ISa5_acf.dct_ISa5.structures_grid"; });
            yield return new KeyValuePair<Type, Func<object, string>>(typeof(Isa5Language), GetIsa5Languages);
            yield return new KeyValuePair<Type, Func<object, string>>(typeof(AcfLanguageContainerKind), GetAcfLanguageKinds);
            yield return new KeyValuePair<Type, Func<object, string>>(typeof(IAcfTreeNode), GetAcfTreeNodes);
            yield return new KeyValuePair<Type, Func<object, string>>(typeof(IAcfVariable), GetVariableHelpLink);
            yield return new KeyValuePair<Type, Func<object, string>>(typeof(IAcfDefinedWord), (object f1KeyWord) => { return "Coll_ISa5_acf.dct_ISa5.defined_words_grid"; });
            yield return new KeyValuePair<Type, Func<object, string>>(typeof(IAcfStep), GetSfcStepHelpLink);
            yield return new KeyValuePair<Type, Func<object, string>>(typeof(IAcfSequenceControl), GetSfcSeqenceControlHelpLink);
            yield return new KeyValuePair<Type, Func<object, string>>(typeof(IAcfTransition), (object arg) => { return "Coll_ISa5_acf.sfc_ISa5.transitions"; });
            yield return new KeyValuePair<Type, Func<object, string>>(typeof(IAcfSfcJump), (object arg) => { return "Coll_ISa5_acf.sfc_ISa5.jumps_to_steps"; });
            yield return new KeyValuePair<Type, Func<object, string>>(typeof(IAcfAction), (object arg) => { return "Coll_ISa5_acf.sfc_ISa5.coding_action_blocks_for_steps"; });
            yield return new KeyValuePair<Type, Func<object, string>>(typeof(Isa5FBDCoil), GetFBDCoilHelpLink);
            yield return new KeyValuePair<Type, Func<object, string>>(typeof(Isa5FBDContact), GetFBDContactHelpLink);
            yield return new KeyValuePair<Type, Func<object, string>>(typeof(Isa5FBDVariableAccess), (object f1KeyWord) => { return "Coll_ISa5_acf.fbd_ISa5.variables"; });
            yield return new KeyValuePair<Type, Func<object, string>>(typeof(Isa5FBDReturn), (object f1KeyWord) => { return "Coll_ISa5_acf.fbd_ISa5.returns"; });
            yield return new KeyValuePair<Type, Func<object, string>>(typeof(Isa5FBDJump), (object f1KeyWord) => { return "Coll_ISa5_acf.fbd_ISa5.jumps"; });
            yield return new KeyValuePair<Type, Func<object, string>>(typeof(Isa5FBDLabel), (object f1KeyWord) => { return "Coll_ISa5_acf.fbd_ISa5.labels"; });
            yield return new KeyValuePair<Type, Func<object, string>>(typeof(Isa5FBDOrr), (object f1KeyWord) => { return "Coll_ISa5_acf.fbd_ISa5.vertical_bars"; });
            yield return new KeyValuePair<Type, Func<object, string>>(typeof(Isa5FBDLeftPowerRail), (object f1KeyWord) => { return "Coll_ISa5_acf.fbd_ISa5.left_power_rails"; });
            yield return new KeyValuePair<Type, Func<object, string>>(typeof(Isa5FBDRightPowerRail), (object f1KeyWord) => { return "Coll_ISa5_acf.fbd_ISa5.right_power_rails"; });
            yield return new KeyValuePair<Type, Func<object, string>>(typeof(Isa5FBDComment), (object f1KeyWord) => { return "Coll_ISa5_acf.fbd_ISa5.comments"; });
            // The only fixed-type entry whose answer depends on the key. The boxed key is compared
            // to `AcfLanguageContainerKind.IEC61499` with `object.Equals`, so only that enum value
            // selects the composite-block topic. Any other key, including null, gets the generic
            // FBD blocks topic.
            yield return new KeyValuePair<Type, Func<object, string>>(typeof(Isa5FBDPouCall), (object f1KeyWord) =>
            {
                return object.Equals(f1KeyWord, AcfLanguageContainerKind.IEC61499) ? "Coll_isa5_acf.iec_isa5.composite_iec_61499_function_blocks" : "Coll_ISa5_acf.fbd_ISa5.blocks";
            });
            yield return new KeyValuePair<Type, Func<object, string>>(typeof(Isa5QLDCoil), GetLDCoilHelpLink);
            yield return new KeyValuePair<Type, Func<object, string>>(typeof(Isa5QLDContact), GetLDContactHelpLink);
            yield return new KeyValuePair<Type, Func<object, string>>(typeof(Isa5QLDPowerFlowJump), (object f1KeyWord) => { return "Coll_ISa5_acf.ldr_ISa5.jumps"; });
            yield return new KeyValuePair<Type, Func<object, string>>(typeof(Isa5QLDPowerFlowReturn), (object f1KeyWord) => { return "Coll_ISa5_acf.ldr_ISa5.returns"; });
            yield return new KeyValuePair<Type, Func<object, string>>(typeof(Isa5QLDBranch), (object f1KeyWord) => { return "Coll_ISa5_acf.ldr_ISa5.branches"; });
            yield return new KeyValuePair<Type, Func<object, string>>(typeof(Isa5QLDSubBranch), (object f1KeyWord) => { return "Coll_ISa5_acf.ldr_ISa5.branches"; });
            yield return new KeyValuePair<Type, Func<object, string>>(typeof(Isa5QLDRung), (object f1KeyWord) => { return "Coll_ISa5_acf.ldr_ISa5.rungs"; });
            yield return new KeyValuePair<Type, Func<object, string>>(typeof(Isa5PowerFlowPouCall), (object f1KeyWord) => { return "Coll_ISa5_acf.ldr_ISa5.blocks"; });
            yield return new KeyValuePair<Type, Func<object, string>>(typeof(IWbBlockSelectorManager), (object f1KeyWord) => { return "Coll_ACP_Help.bks.block_selector"; });
            yield return new KeyValuePair<Type, Func<object, string>>(typeof(IWbVariableSelectorManager), (object f1KeyWord) => { return "Coll_ACP_Help.vrs.variable_selector"; });
            yield return new KeyValuePair<Type, Func<object, string>>(typeof(IWbParameterSelectorManager), (object f1KeyWord) => { return "Coll_ACP_Help.pks.parameters_list"; });
            yield return new KeyValuePair<Type, Func<object, string>>(typeof(DocumentGeneratorForm), (object f1KeyWord) => { return "Coll_ISa5_acf.dgn_ISa5.document_generation"; });
            // Sits near the end of the list, so an element type that implements `IWin32Window`
            // reaches `GetEditors` only if no earlier entry's key is assignable from it.
            yield return new KeyValuePair<Type, Func<object, string>>(typeof(IWin32Window), GetEditors);
            yield return new KeyValuePair<Type, Func<object, string>>(typeof(Acf.Licensing.StandardLicenseModel), (object f1KeyWord) => { return "Coll_ISa5_acf.lmr_ISa5.licensing"; });
        }

        /// <summary>
        /// The key must be a boxed `bool`, but its value is ignored: true and false both give the
        /// steps topic. Any other key type returns empty, which sends `GetHelpLink` to its
        /// exact-type retry.
        /// </summary>
        private static string GetSfcStepHelpLink(object key)
        {
            if (!(key is bool))
            {
                return string.Empty;
            }
            return "Coll_ISa5_acf.sfc_ISa5.steps";
        }

        /// <summary>
        /// Returns empty for a key that is not an `AcfSequenceQualifier`, so that `GetHelpLink` can
        /// fall back.
        /// </summary>
        private static string GetSfcSeqenceControlHelpLink(object key)
        {
            if (!(key is AcfSequenceQualifier))
            {
                return string.Empty;
            }
            // The switch compares whole flag values, not single bits. A qualifier with any extra
            // bit set, or with a combination not listed, reaches the default case and returns
            // empty.
            switch ((AcfSequenceQualifier)key)
            {
                // The combined value `SelectionDivergence` | `SelectionConvergence` maps to the
                // selection-convergence topic. `SelectionDivergence` alone maps to the divergence
                // topic below.
                case AcfSequenceQualifier.SelectionDivergence | AcfSequenceQualifier.SelectionConvergence:
                    return "Coll_ISa5_acf.sfc_ISa5.selection_convergences";
                case AcfSequenceQualifier.SelectionDivergence:
                    return "Coll_ISa5_acf.sfc_ISa5.selection_divergences";
                case AcfSequenceQualifier.SimultaneousDivergence | AcfSequenceQualifier.SelectionConvergence:
                    return "Coll_ISa5_acf.sfc_ISa5.simultaneous_convergences";
                case AcfSequenceQualifier.SimultaneousDivergence:
                    return "Coll_ISa5_acf.sfc_ISa5.simultaneous_divergences";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Unboxes the key only after the type test, so a key of another type or null skips the
        /// lookup and returns empty. A modifier missing from the ladder coil table also returns
        /// empty. The other three coil and contact resolvers follow the same pattern with their own
        /// tables.
        /// </summary>
        private static string GetLDCoilHelpLink(object key)
        {
            if (key is AcfCoilModifier)
            {
                string result = null;
                if (Isa5HelpLinkProvider.LDCoilDictionnary.TryGetValue((AcfCoilModifier)key, out result))
                {
                    return result;
                }
            }
            return string.Empty;
        }

        private static string GetLDContactHelpLink(object key)
        {
            if (key is AcfContactModifier)
            {
                string result = null;
                if (Isa5HelpLinkProvider.LDContactDictionnary.TryGetValue((AcfContactModifier)key, out result))
                {
                    return result;
                }
            }
            return string.Empty;
        }

        private static string GetFBDCoilHelpLink(object key)
        {
            if (key is AcfCoilModifier)
            {
                string result = null;
                if (Isa5HelpLinkProvider.FBDCoilDictionnary.TryGetValue((AcfCoilModifier)key, out result))
                {
                    return result;
                }
            }
            return string.Empty;
        }

        private static string GetFBDContactHelpLink(object key)
        {
            if (key is AcfContactModifier)
            {
                string result = null;
                if (Isa5HelpLinkProvider.FBDContactDictionnary.TryGetValue((AcfContactModifier)key, out result))
                {
                    return result;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Delegates to the name-keyed lookup, so both a type-name string and any object whose
        /// `ToString()` yields a listed name, such as "DINT", resolve through `DataTypes`.
        /// </summary>
        private static string GetDataTypeHelpLink(object key)
        {
            return GetHelpLink(Isa5HelpLinkProvider.DataTypes, key);
        }

        /// <summary>
        /// Uses the same name-keyed lookup against `Pous`. For example, a key whose text is "CTU"
        /// resolves to the lrsb ctu topic, and an unlisted block name gives empty.
        /// </summary>
        private static string GetPouHelpLink(object key)
        {
            return GetHelpLink(Isa5HelpLinkProvider.Pous, key);
        }

        /// <summary>
        /// Never returns empty. Only a key equal to the string "DebugVariableWindow" selects the
        /// forcing topic; `object.Equals` compares strings by value, so any equal string instance
        /// works. Every other key, including null and non-strings, gets the variables-grid topic.
        /// </summary>
        private static string GetVariableHelpLink(object key)
        {
            if (object.Equals(key, "DebugVariableWindow"))
            {
                return "Coll_ISa5_acf.cam_ISa5.forcing_the_values_of_variables";
            }
            return "Coll_ISa5_acf.dct_ISa5.variables_grid";
        }

        /// <summary>
        /// Returns the table value even when it is an empty string. That case and a
        /// non-`Isa5Language` key both leave `GetHelpLink` with an empty answer.
        /// </summary>
        private static string GetIsa5Languages(object key)
        {
            if (key is Isa5Language)
            {
                string result = null;
                if (Isa5HelpLinkProvider.Isa5Languages.TryGetValue((Isa5Language)key, out result))
                {
                    return result;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Works the same way for container kinds: a kind absent from the table, mapped there to an
        /// empty string, or a key of another type gives no topic.
        /// </summary>
        private static string GetAcfLanguageKinds(object key)
        {
            if (key is AcfLanguageContainerKind)
            {
                string result = null;
                if (Isa5HelpLinkProvider.AcfLanguageContainerKinds.TryGetValue((AcfLanguageContainerKind)key, out result))
                {
                    return result;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Tree-node keys are matched by their `ToString()` text, so an enum value or a string
        /// naming the node works equally well.
        /// </summary>
        private static string GetAcfTreeNodes(object key)
        {
            return GetHelpLink(Isa5HelpLinkProvider.AcfTreeNodes, key);
        }

        /// <summary>
        /// Shared by the name-keyed tables. A null key returns empty before `ToString()` is called.
        /// Lookup uses the dictionary's own comparer, which for these tables is the default
        /// case-sensitive one, and checks `ContainsKey` before indexing so a miss returns empty
        /// instead of throwing.
        /// </summary>
        private static string GetHelpLink(IDictionary<string, string> links, object key)
        {
            if (key == null)
            {
                return string.Empty;
            }
            var keyTxt = key.ToString();
            if (!links.ContainsKey(keyTxt))
            {
                return string.Empty;
            }
            return links[keyTxt];
        }

        /// <summary>
        /// Only the exact string "IoWiring" yields a topic. Any other key returns empty, which
        /// makes `GetHelpLink` retry with an exact-type match for the element type.
        /// </summary>
        private static string GetEditors(object key)
        {
            if (!object.Equals(key, "IoWiring"))
            {
                return string.Empty;
            }
            return "Coll_ISa3_acf.iow_ISa3.io_wiring";
        }
    }
}
