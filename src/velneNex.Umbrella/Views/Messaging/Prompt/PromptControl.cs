using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using velneNex.Umbrella.Presentation.Messaging.Prompt;
using velneNex.Umbrella.Views.Extensions;

namespace velneNex.Umbrella.Views.Messaging.Prompt
{
	/// <summary>
	/// A Prompt Control.
	/// </summary>
	[TemplatePart(Name = TextBoxName, Type = typeof(TextBox))]
	[TemplatePart(Name = PasswordBoxName, Type = typeof(PasswordBox))]
	public class PromptControl : Control
	{
		private const string PasswordBoxName = "PART_PasswordBox";
		
		private const string TextBoxName = "PART_TextBox";

		private TextBox _textBox;

		private PasswordBox _passwordBox;

		/// <summary>
		/// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
		/// </summary>
		protected override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			_textBox = GetTemplateChild(TextBoxName) as TextBox;
			_passwordBox = GetTemplateChild(PasswordBoxName) as PasswordBox;
			Update();
		}

		private PromptViewModel ViewModel
		{
			get { return DataContext as PromptViewModel; }
		}

		private void Update()
		{
			var context = ViewModel;
			// Both template parts are required; a template lacking either box leaves the control
			// unchanged.
			if (context == null || _textBox == null || _passwordBox == null) return;

			// Toggle the Password box visibility on Password type
			if(context.Type == PromptViewModel.PromptType.Password)
			{
				_textBox.Visibility = Visibility.Collapsed;
				_passwordBox.Visibility = Visibility.Visible;
				_passwordBox.Focus();
				return;
			}

			// Update the textbox otherwise
			_textBox.Visibility = Visibility.Visible;
			_passwordBox.Visibility = Visibility.Collapsed;
			// Types other than Input and Email get an empty scope, leaving the keyboard to its
			// system default.
			_textBox.InputScope = GetScope(context.Type);
			_textBox.Focus();
		}

		/// <summary>
		/// Builds a fresh InputScope on every call, so no scope is shared between text boxes.
		/// </summary>
		private InputScope GetScope(PromptViewModel.PromptType type)
		{
			var scope = new InputScope();

			// Free form (default)
			if (type == PromptViewModel.PromptType.Input)
			{
				scope.Names.Add(new InputScopeName { NameValue = InputScopeNameValue.Default });
			}

			// Email
			if (type == PromptViewModel.PromptType.Email)
			{
				scope.Names.Add(new InputScopeName { NameValue = InputScopeNameValue.EmailSmtpAddress });
			}

			return scope;
		}

		/// <summary>
		/// Re-runs Update so a later view model change still switches the visible box and keyboard.
		/// </summary>
		private void OnDataContextChanged(object snd, RoutedEventArgs e)
		{
			Update();
		}
	}
}
