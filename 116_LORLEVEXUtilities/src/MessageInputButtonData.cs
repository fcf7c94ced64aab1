/*
 * Describes one button: its MessageInputButtons id, display content, tooltip and default/cancel
 * flags. The static factories build the standard button sets. Each set marks one button as default
 * and one as cancel; the lone OK button and the No button each take both roles. The id-only
 * constructor takes its text from BasicStrings through GetText, which knows only the standard
 * buttons.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace LORLEVEX.Utilities
{
    public class MessageInputButtonData
    {
        public MessageInputButtons ID { get; private set; }
        public Object Content { get; set; }
        public Object ToolTip { get; set; }
        public Boolean IsDefault { get; set; }
        public Boolean IsCancel { get; set; }

        [DebuggerStepThrough]
        public MessageInputButtonData(MessageInputButtons id)
        {
            ID = id;
            // Any id without a case in GetText throws ArgumentOutOfRangeException here; use the
            // text constructor for other ids.
            Content = GetText(id);
        }
        [DebuggerStepThrough]
        public MessageInputButtonData(MessageInputButtons id, String text)
        {
            ID = id;
            // No lookup is done, so Content is exactly the given string, even null.
            Content = text;
        }

        public static List<MessageInputButtonData> GetButtons(MessageInputButtons buttons)
        {
            List<MessageInputButtonData> datas = new List<MessageInputButtonData>();
            // Tests each of the 64 single-bit values in turn. A combined value gives one entry per
            // set bit, lowest bit first, and a value with no bits set gives an empty list.
            for (int ii = 0; ii < 64; ++ii)
            {
                MessageInputButtons testButton = (MessageInputButtons)(1L << ii);
                if (buttons.HasFlag(testButton))
                {
                    // Buttons made here have neither IsDefault nor IsCancel set. A set bit that
                    // GetText does not handle makes this whole call throw.
                    datas.Add(new MessageInputButtonData(testButton));
                }
            }

            return datas;
        }

        [DebuggerStepThrough]
        public static List<MessageInputButtonData> GetOkCancel()
        {
            // Each call builds a new list of new instances, so a caller can change the flags or
            // content without affecting other messages.
            return new List<MessageInputButtonData> { new MessageInputButtonData(MessageInputButtons.OK) { IsDefault = true }, new MessageInputButtonData(MessageInputButtons.Cancel) { IsCancel = true } };
        }

        [DebuggerStepThrough]
        public static List<MessageInputButtonData> GetOk()
        {
            // The single OK button is both default and cancel, so it fills both roles.
            return new List<MessageInputButtonData> { new MessageInputButtonData(MessageInputButtons.OK) { IsDefault = true, IsCancel = true } };
        }

        [DebuggerStepThrough]
        public static List<MessageInputButtonData> GetYesNo()
        {
            // Yes carries no flag; No is both default and cancel.
            return new List<MessageInputButtonData> { new MessageInputButtonData(MessageInputButtons.Yes), new MessageInputButtonData(MessageInputButtons.No) { IsDefault = true, IsCancel = true } };
        }

        [DebuggerStepThrough]
        public static List<MessageInputButtonData> GetRetryIgnoreCancel()
        {
            return new List<MessageInputButtonData> { new MessageInputButtonData(MessageInputButtons.Retry) { IsDefault = true }, new MessageInputButtonData(MessageInputButtons.Ignore), new MessageInputButtonData(MessageInputButtons.Cancel) { IsCancel = true } };
        }

        [DebuggerStepThrough]
        public static List<MessageInputButtonData> GetRetryCancel()
        {
            return new List<MessageInputButtonData> { new MessageInputButtonData(MessageInputButtons.Retry) { IsDefault = true }, new MessageInputButtonData(MessageInputButtons.Cancel) { IsCancel = true } };
        }

        [DebuggerStepThrough]
        public static List<MessageInputButtonData> GetSaveDontsaveCancel()
        {
            return new List<MessageInputButtonData> { new MessageInputButtonData(MessageInputButtons.Save) { IsDefault = true }, new MessageInputButtonData(MessageInputButtons.DontSave), new MessageInputButtonData(MessageInputButtons.Cancel) { IsCancel = true } };
        }

        /// <summary>
        /// Apply, Delete and Abort have texts here even though no factory in this class uses them.
        /// </summary>
        private static String GetText(MessageInputButtons id)
        {
            switch (id)
            {
                case MessageInputButtons.OK:
                    return BasicStrings.OK;
                case MessageInputButtons.Cancel:
                    return BasicStrings.Cancel;
                case MessageInputButtons.Yes:
                    return BasicStrings.Button_Yes;
                case MessageInputButtons.No:
                    return BasicStrings.Button_No;
                case MessageInputButtons.Apply:
                    return BasicStrings.Button_Apply;
                case MessageInputButtons.Ignore:
                    return BasicStrings.Button_Ignore;
                case MessageInputButtons.Retry:
                    return BasicStrings.Button_Retry;
                case MessageInputButtons.Save:
                    return BasicStrings.Button_Save;
                case MessageInputButtons.DontSave:
                    return BasicStrings.Button_DontSave;
                case MessageInputButtons.Delete:
                    return BasicStrings.Button_Delete;
                case MessageInputButtons.Abort:
                    return BasicStrings.Button_Abort;
                default:
                    throw new ArgumentOutOfRangeException("id", "Can only handle standard buttons");
            }
        }
    }
}
