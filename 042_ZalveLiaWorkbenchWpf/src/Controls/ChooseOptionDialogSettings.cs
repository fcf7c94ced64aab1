namespace ZalveLia.Workbench.Wpf.Controls
{
  using System;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.Windows.Input;
  using Core;
  #region ChooseOptionDialogSettings
  /// <summary>
  /// Settings use by the ChooseOptionDialog
  /// </summary>
  public class ChooseOptionDialogSettings : ObservableObject
  {
    #region Private fields

    private bool _isShowingHeaderMessage = true;

    private bool _isShowingHeaderQuestion = true;

    private bool _isShowingOptionHeaderMessage = true;

    private bool _isShowingOptionDescription = true;

    private bool _isShowingOptionMessage = true;

    private bool _isShowingApplyToAll;

    private bool _applyToAll;

    private readonly ObservableCollection<Option> _options = new ObservableCollection<Option>();

    private readonly Queue<DialogElement> _dialogElements = new Queue<DialogElement>();

    private string _headerMessage;

    private string _headerQuestion;

    private string _applyToAllMessage;

    private DialogElement _currentElement;

    #endregion

    #region Events

    public event EventHandler RequestClose;

    #endregion

    #region Public properties

    /// <summary>
    /// Gets the Options
    /// </summary>
    public ObservableCollection<Option> Options
    {
      get
      {
        return _options;
      }
    }

    /// <summary>
    /// Adds the option.
    /// </summary>
    /// <param name="headerMessage">The header message.</param>
    /// <param name="descriptionMessage">The description message.</param>
    /// <param name="onCallCommand">The on call command.</param>
    public void AddOption(string headerMessage, string descriptionMessage, Action<DialogElement> onCallCommand)
    {
      // Each option keeps a reference to this settings object so that its command can advance the
      // shared queue.
      var option = new Option(this, onCallCommand, headerMessage, descriptionMessage);
      Options.Add(option);
    }

    /// <summary>
    /// Adds the element.
    /// </summary>
    /// <param name="element">The element.</param>
    /// <param name="elementMessage">The element message.</param>
    public void AddElement(object element, string elementMessage)
    {
      var dialogElement = new DialogElement
                        {
                          Element = element,
                          ElementMessage = elementMessage,
                        };
      // Elements are handled in the order they were added. An element added after CurrentElement
      // was read waits until the current one is replaced.
      _dialogElements.Enqueue(dialogElement);
    }

    /// <summary>
    /// Gets or sets a value indicating whether the header message is shown.
    /// </summary>
    /// <value>
    /// <c>true</c> if the header message is shown; otherwise, <c>false</c>.
    /// </value>
    public bool IsShowingHeaderMessage
    {
      get
      {
        return _isShowingHeaderMessage;
      }

      set
      {
        if (_isShowingHeaderMessage != value)
        {
          _isShowingHeaderMessage = value;
          NotifyPropertyChanged(() => IsShowingHeaderMessage);
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the header question is shown.
    /// </summary>
    /// <value>
    /// <c>true</c> if the header question is shown; otherwise, <c>false</c>.
    /// </value>
    public bool IsShowingHeaderQuestion
    {
      get
      {
        return _isShowingHeaderQuestion;
      }

      set
      {
        if (_isShowingHeaderQuestion != value)
        {
          _isShowingHeaderQuestion = value;
          NotifyPropertyChanged(() => IsShowingHeaderQuestion);
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is showing apply to all.
    /// </summary>
    /// <value>
    /// <c>true</c> if this instance is showing apply to all; otherwise, <c>false</c>.
    /// </value>
    public bool IsShowingApplyToAll
    {
      get
      {
        return _isShowingApplyToAll;
      }

      set
      {
        if (_isShowingApplyToAll != value)
        {
          _isShowingApplyToAll = value;
          NotifyPropertyChanged(() => IsShowingApplyToAll);
        }
      }
    }

    /// <summary>
    /// Gets or sets the header message.
    /// </summary>
    /// <value>
    /// The header message.
    /// </value>
    public string HeaderMessage
    {
      get
      {
        return _headerMessage;
      }

      set
      {
        if (_headerMessage != value)
        {
          _headerMessage = value;
          NotifyPropertyChanged(() => HeaderMessage);
        }
      }
    }

    /// <summary>
    /// Gets or sets the header question message.
    /// </summary>
    /// <value>
    /// The header question message.
    /// </value>
    public string HeaderQuestionMessage
    {
      get
      {
        return _headerQuestion;
      }

      set
      {
        if (_headerQuestion != value)
        {
          _headerQuestion = value;
          NotifyPropertyChanged(() => HeaderQuestionMessage);
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the option header message is shown.
    /// </summary>
    /// <value>
    /// <c>true</c> if the option header message is shown; otherwise, <c>false</c>.
    /// </value>
    public bool IsShowingOptionHeaderMessage
    {
      get
      {
        return _isShowingOptionHeaderMessage;
      }

      set
      {
        if (_isShowingOptionHeaderMessage != value)
        {
          _isShowingOptionHeaderMessage = value;
          NotifyPropertyChanged(() => IsShowingOptionHeaderMessage);
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the option description is shown.
    /// </summary>
    /// <value>
    /// <c>true</c> if the option description is shown; otherwise, <c>false</c>.
    /// </value>
    public bool IsShowingOptionDescription
    {
      get
      {
        return _isShowingOptionDescription;
      }

      set
      {
        if (_isShowingOptionDescription != value)
        {
          _isShowingOptionDescription = value;
          NotifyPropertyChanged(() => IsShowingOptionDescription);
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the option message is shown.
    /// </summary>
    /// <value>
    /// <c>true</c> if the option message is shown; otherwise, <c>false</c>.
    /// </value>
    public bool IsShowingOptionMessage
    {
      get
      {
        return _isShowingOptionMessage;
      }

      set
      {
        if (_isShowingOptionMessage != value)
        {
          _isShowingOptionMessage = value;
          NotifyPropertyChanged(() => IsShowingOptionMessage);
        }
      }
    }

    /// <summary>
    /// Gets or sets the apply to all message.
    /// </summary>
    /// <value>
    /// The apply to all message.
    /// </value>
    public string ApplyToAllMessage
    {
      get
      {
        return _applyToAllMessage;
      }

      private set
      {
        if (_applyToAllMessage != value)
        {
          _applyToAllMessage = value;
          NotifyPropertyChanged(() => ApplyToAllMessage);
        }
      }
    }

    /// <summary>
    /// Gets or sets the apply to all message multiple elements.
    /// </summary>
    /// <value>
    /// The apply to all message multiple elements.
    /// </value>
    public string ApplyToAllMessageMultipleElements
    {
      get; set;
    }

    /// <summary>
    /// Gets or sets the apply to all message one element.
    /// </summary>
    /// <value>
    /// The apply to all message one element.
    /// </value>
    public string ApplyToAllMessageOneElement
    {
      get; set;
    }

    /// <summary>
    /// Gets or sets a value indicating whether [apply to all].
    /// </summary>
    /// <value>
    /// <c>true</c> if [apply to all]; otherwise, <c>false</c>.
    /// </value>
    public bool ApplyToAll
    {
      get
      {
        return _applyToAll;
      }

      set
      {
        if (_applyToAll != value)
        {
          _applyToAll = value;
          NotifyPropertyChanged(() => ApplyToAll);
        }
      }
    }

    /// <summary>
    /// The element the user is currently deciding on. It is null only when the queue has been fully
    /// consumed, or before any element was added and read.
    /// </summary>
    public DialogElement CurrentElement
    {
      get
      {
        // Reading this property has a side effect: the first read dequeues the next element and
        // recomputes the apply-to-all text. Bindings and DoCommand therefore all see the same
        // current element until it is replaced.
        if (_currentElement == null && _dialogElements.Count > 0)
        {
          _currentElement = _dialogElements.Dequeue();
          RefreshApplyToAll();
        }

        return _currentElement;
      }

      // This setter is private, but the nested Option class uses it to advance or clear the
      // current element. Going through the setter raises the change notification, which the lazy
      // getter does not.
      private set
      {
        if (_currentElement != value)
        {
          _currentElement = value;
          NotifyPropertyChanged(() => CurrentElement);
        }
      }
    }

    #endregion

    private void RefreshApplyToAll()
    {
      // The apply-to-all choice is offered only while other elements wait behind the current one.
      // The count excludes the current element because it has already been dequeued.
      IsShowingApplyToAll = _dialogElements.Count > 0;

      // When nothing remains, ApplyToAllMessage keeps its last value and only the visibility flag
      // changes.
      if (IsShowingApplyToAll)
      {
        // The one-element text is used as is. The multiple-elements text is a format string that
        // receives the remaining count. For example, with 3 elements queued behind the current
        // one, "{0}" becomes 3.
        ApplyToAllMessage = _dialogElements.Count == 1
                              ? ApplyToAllMessageOneElement
                              : string.Format(ApplyToAllMessageMultipleElements, _dialogElements.Count);
      }
    }

    /// <summary>
    /// Options
    /// </summary>
    public class Option : ObservableObject
    {
      #region Private fields
      private SimpleCommand _command;
      #endregion

      #region Constructor
      public Option(ChooseOptionDialogSettings parent, Action<DialogElement> onCallCommand, string optionHeaderMessage, string optionDescriptionMessage)
      {
        Parent = parent;
        OnCallCommand = onCallCommand;
        OptionHeaderMessage = optionHeaderMessage;
        OptionDescriptionMessage = optionDescriptionMessage;
      }
      #endregion

      #region Public properties

      /// <summary>
      /// Gets the on call command.
      /// </summary>
      /// <value>
      /// The on call command.
      /// </value>
      public Action<DialogElement> OnCallCommand { get; private set; }

      /// <summary>
      /// Gets the header message.
      /// </summary>
      /// <value>
      /// The header message.
      /// </value>
      public string OptionHeaderMessage { get; private set; }

      /// <summary>
      /// Gets the description message.
      /// </summary>
      /// <value>
      /// The description message.
      /// </value>
      public string OptionDescriptionMessage { get; private set; }

      /// <summary>
      /// Gets the command.
      /// </summary>
      /// <value>
      /// The command.
      /// </value>
      public ICommand Command
      {
        get
        {
          // The command is created once, on first access, and can always execute.
          return _command = _command ??
            new SimpleCommand(o => { return true; }, DoCommand);
        }
      }

      /// <summary>
      /// Gets the parent.
      /// </summary>
      /// <value>
      /// The parent.
      /// </value>
      public ChooseOptionDialogSettings Parent { get; private set; }

      #endregion

      #region Private methods

      /// <summary>
      /// Does the command.
      /// </summary>
      /// <param name="obj">The object.</param>
      private void DoCommand(object obj)
      {
        // Invokes this option's action on the current element, then moves on. With ApplyToAll set,
        // the same action is applied to every remaining element in queue order. Otherwise exactly
        // one element is handled.
        if (Parent.CurrentElement != null)
        {
          while (Parent.CurrentElement != null)
          {
            // A null action is allowed; the element is then skipped without any callback.
            if (OnCallCommand != null)
            {
              OnCallCommand(Parent.CurrentElement);
            }

            // Moves to the next element through the setter, or to null when the queue is empty.
            // The queue is read directly here, so the getter's lazy dequeue does not run a second
            // time.
            Parent.CurrentElement = Parent._dialogElements.Count > 0 ? Parent._dialogElements.Dequeue() : null;

            if (!Parent.ApplyToAll)
            {
              // The remaining count has dropped by one, so the apply-to-all visibility and text
              // are refreshed before the user picks again.
              Parent.RefreshApplyToAll();
              break;
            }
          }
        }

        // The dialog is asked to close once no element is left. This also happens when the command
        // runs with an empty queue.
        if (Parent.CurrentElement == null && Parent.RequestClose != null)
        {
          Parent.RequestClose(Parent, new EventArgs());
        }
      }

      #endregion
    }
  }

  #endregion

}
