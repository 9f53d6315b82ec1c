/*
 * Builds a sign-up form as reactive properties and commands for username, password and email. Each
 * field is validated through the authentication business service about 300 ms after typing pauses.
 * An invalid result stores a per-field error message. Toggle commands copy one of these messages
 * into the shared SignUpErrorMessage, and editing a field that went invalid clears it again. The
 * SignUp and Facebook commands are enabled only while no other authentication is running and no
 * user is logged in. SignUp sends the three current values and shows any client error it gets
 * back.
 */
namespace Solridex.Presentation.Content.Authentication
{
    using Solridex.Presentation.Entities;
    using ApplicationFramework.Views.Controls;
    using velneNex.Umbrella.Extensions;
    using Solridex.Business.Entities;
    using Solridex.Business.Extensions;
    using velneNex.Umbrella.Concurrency;
    using Solridex.Entities.Enums.Authentication;
    using System.Reactive;
    using System.Reactive.Linq;
    using velneNex.Umbrella.Presentation;
    using System;
    using System.Reactive.Concurrency;
    using Solridex.Presentation.Extensions;
    using Solridex.Business.Contracts;
    using System.Threading.Tasks;
    using System.Reactive.Threading.Tasks;
    using System.Threading;
    using System.Diagnostics.CodeAnalysis;
    using velneNex.Umbrella.Services;
       using System.Windows.Input;
    using velneNex.Umbrella.Presentation.Commands;
    using velneNex.Umbrella.Presentation.Light;
    
    /// <summary>
    /// The properties are declared in the constructor through the builder and read back by name
    /// through the private getters below, so each getter's string key must match the name used
    /// there.
    /// </summary>
    public class SignUpViewModel :
        velneNex.Umbrella.Presentation.Light.ViewModelBase
    {
        /// <summary>
        /// Creates a new instance of <c>SignUpViewModel</c>
        /// </summary>
        public SignUpViewModel(
            System.Func<System.Threading.CancellationToken, System.Threading.Tasks.Task> authenticateWithFacebook,
            System.IObservable<System.Boolean> isContinuingFacebookAuth
        )
        {
            // Most attached fields get a factory returning a fixed default: an empty string, or
            // None for CurrentErrorType. SignUpErrorMessage, the three validation states and the
            // commands get factories that return observables built from other properties. Those
            // therefore read properties such as Email.Value and PasswordValidation.Value, which
            // are attached in this same chain.
            this.Build(b => b
                .Properties(pb => pb
                    .AttachBrowserUrl("TermsOfService")
                    .AttachBrowserUrl("PrivacyPolicy")
                    .Attach<System.String>(Username, () => 
                    {
                        return  string.Empty;    
                    }, null)
                    .Attach<System.String>(Password, () => 
                    {
                        return  string.Empty;    
                    }, null)
                    .Attach<System.String>(Email, () => 
                    {
                        return  string.Empty;    
                    }, null)
                    .Attach<System.String>(UsernameErrorMessage, () => 
                    {
                        return  string.Empty;    
                    }, null)
                    .Attach<System.String>(PasswordErrorMessage, () => 
                    {
                        return  string.Empty;    
                    }, null)
                    .Attach<System.String>(EmailErrorMessage, () => 
                    {
                        return  string.Empty;    
                    }, null)
                    .Attach<System.String>(SignUpErrorMessage, () => 
                    {
                        // Unlike the plain string fields, this message is driven by an observable
                        // that resets it to empty whenever an invalid field is edited.
                        return  GetAndObserveSignupErrorMessageCleared();
                    })
                    .Attach<Solridex.Presentation.Entities.ValidationErrorType>(CurrentErrorType, () => 
                    {
                        return  Solridex.Presentation.Entities.ValidationErrorType.None;    
                    }, null)
                    .AttachUserCommand("ToggleUsernameErrorMessage", (System.Threading.CancellationToken ct) => 
                    {
                        return  ToggleErrorMessage(ct, Solridex.Presentation.Entities.ValidationErrorType.Username);    
                    }, null)
                    .AttachUserCommand("TogglePasswordErrorMessage", (System.Threading.CancellationToken ct) => 
                    {
                        return  ToggleErrorMessage(ct, Solridex.Presentation.Entities.ValidationErrorType.Password);    
                    }, null)
                    .AttachUserCommand("ToggleEmailErrorMessage", (System.Threading.CancellationToken ct) => 
                    {
                        return  ToggleErrorMessage(ct, Solridex.Presentation.Entities.ValidationErrorType.Email);    
                    }, null)
                    .Attach<ApplicationFramework.Views.Controls.InputValidationState>(EmailValidation, () => 
                    {
                        // The second argument is the key passed to the business validator and
                        // matched in ExecuteCredentialsValidation's switch, so it must stay
                        // exactly "Email", "Password" or "Username".
                        return  ObserveUserCredentialsForValidation(Email.Value, "Email");    
                    })
                    .Attach<ApplicationFramework.Views.Controls.InputValidationState>(PasswordValidation, () => 
                    {
                        return  ObserveUserCredentialsForValidation(Password.Value, "Password");    
                    })
                    .Attach<ApplicationFramework.Views.Controls.InputValidationState>(UsernameValidation, () => 
                    {
                        return  ObserveUserCredentialsForValidation(Username.Value, "Username");    
                    })
                    .AttachUserCommand(SignUp, () => 
                    {
                        // The enabling observable and the execute delegate are separate, so SignUp
                        // can be disabled while a Facebook flow continues even though
                        // ExecuteSignUp never reads isContinuingFacebookAuth.
                        return  ObserveCanSignUp(isContinuingFacebookAuth);    
                    }, (System.Threading.CancellationToken ct) => 
                    {
                        return  ExecuteSignUp(ct);    
                    }, null)
                    .AttachUserCommand(AuthenticateWithFacebook, () => 
                    {
                        return  ObserveCanAuthenticateWithFacebook(isContinuingFacebookAuth);    
                    }, authenticateWithFacebook, null)
                )
            );
        }
        
        /// <summary>
        /// Gets the current error type.
        /// </summary>
        private velneNex.Umbrella.Presentation.Light.IDynamicProperty<Solridex.Presentation.Entities.ValidationErrorType> CurrentErrorType
        {
            get
            {
                // The string key is the lookup name, so it must stay equal to the property name
                // given to the builder, or the getter will not find the attached property.
                return this.GetProperty<Solridex.Presentation.Entities.ValidationErrorType>("CurrentErrorType");
            }
        }
        
        /// <summary>
        /// Gets the user's password.
        /// </summary>
        private velneNex.Umbrella.Presentation.Light.IDynamicProperty<System.String> Password
        {
            get
            {
                return this.GetProperty<System.String>("Password");
            }
        }
        
        /// <summary>
        /// Gets the chosen username.
        /// </summary>
        private velneNex.Umbrella.Presentation.Light.IDynamicProperty<System.String> Username
        {
            get
            {
                return this.GetProperty<System.String>("Username");
            }
        }
        
        /// <summary>
        /// Gets the user's email.
        /// </summary>
        private velneNex.Umbrella.Presentation.Light.IDynamicProperty<System.String> Email
        {
            get
            {
                return this.GetProperty<System.String>("Email");
            }
        }
        
        /// <summary>
        /// Gets the username's cuurent error message.
        /// </summary>
        private velneNex.Umbrella.Presentation.Light.IDynamicProperty<System.String> UsernameErrorMessage
        {
            get
            {
                return this.GetProperty<System.String>("UsernameErrorMessage");
            }
        }
        
        /// <summary>
        /// Gets the password's current error message.
        /// </summary>
        private velneNex.Umbrella.Presentation.Light.IDynamicProperty<System.String> PasswordErrorMessage
        {
            get
            {
                return this.GetProperty<System.String>("PasswordErrorMessage");
            }
        }
        
        /// <summary>
        /// Gets the email's current error message.
        /// </summary>
        private velneNex.Umbrella.Presentation.Light.IDynamicProperty<System.String> EmailErrorMessage
        {
            get
            {
                return this.GetProperty<System.String>("EmailErrorMessage");
            }
        }
        
        /// <summary>
        /// Gets the signup's current error message.
        /// </summary>
        private velneNex.Umbrella.Presentation.Light.IDynamicProperty<System.String> SignUpErrorMessage
        {
            get
            {
                return this.GetProperty<System.String>("SignUpErrorMessage");
            }
        }
        
        /// <summary>
        /// Gets the email's current validation state.
        /// </summary>
        private velneNex.Umbrella.Presentation.Light.IDynamicProperty<ApplicationFramework.Views.Controls.InputValidationState> EmailValidation
        {
            get
            {
                return this.GetProperty<ApplicationFramework.Views.Controls.InputValidationState>("EmailValidation");
            }
        }
        
        /// <summary>
        /// Gets the password's current validation state.
        /// </summary>
        private velneNex.Umbrella.Presentation.Light.IDynamicProperty<ApplicationFramework.Views.Controls.InputValidationState> PasswordValidation
        {
            get
            {
                return this.GetProperty<ApplicationFramework.Views.Controls.InputValidationState>("PasswordValidation");
            }
        }
        
        /// <summary>
        /// Gets the username's current validation state.
        /// </summary>
        private velneNex.Umbrella.Presentation.Light.IDynamicProperty<ApplicationFramework.Views.Controls.InputValidationState> UsernameValidation
        {
            get
            {
                return this.GetProperty<ApplicationFramework.Views.Controls.InputValidationState>("UsernameValidation");
            }
        }
        
        /// <summary>
        /// Gets the command to authenticate with Facebook.
        /// </summary>
        private velneNex.Umbrella.Presentation.Light.IDynamicProperty<System.Windows.Input.ICommand> AuthenticateWithFacebook
        {
            get
            {
                return this.GetProperty<System.Windows.Input.ICommand>("AuthenticateWithFacebook");
            }
        }
        
        /// <summary>
        /// Gets the command to create an account.
        /// </summary>
        private velneNex.Umbrella.Presentation.Light.IDynamicProperty<System.Windows.Input.ICommand> SignUp
        {
            get
            {
                return this.GetProperty<System.Windows.Input.ICommand>("SignUp");
            }
        }
        
        /// <summary>
        /// Emits once each time a field's validation becomes Invalid and the field's text then
        /// changes. DistinctUntilChanged keeps a repeated Invalid from starting a second wait.
        /// Skip(1) ignores the first credentials value seen after subscribing, so only a later edit
        /// counts. FirstAsync takes that edit and ends, so each Invalid produces at most one
        /// signal.
        /// </summary>
        private System.IObservable<Unit> ObserveFieldWithErrorChanged(System.IObservable<System.String> credentialsObservable, System.IObservable<ApplicationFramework.Views.Controls.InputValidationState> validationState)
        {
            return System.Reactive.Linq.Observable.Where(System.Reactive.Linq.Observable.DistinctUntilChanged(validationState), state => 
            {
                return  state == ApplicationFramework.Views.Controls.InputValidationState.Invalid;    
            }
            ).SelectManyDisposePrevious((ApplicationFramework.Views.Controls.InputValidationState state, System.Threading.CancellationToken ct) => 
            {
                // The cancellation token is passed to ToTask, so cancelling it abandons the
                // pending wait for an edit.
                return  System.Reactive.Linq.Observable.DistinctUntilChanged(credentialsObservable).Skip(1).FirstAsync().ToTask(ct);    
            }
            ).SelectUnit();
        }
        
        /// <summary>
        /// The merge fires whenever any of the three invalid fields is edited. StartWithUnit gives
        /// the property an initial empty message before any edit happens. Every signal is mapped to
        /// an empty string, so the shown error disappears as soon as the user starts correcting the
        /// field.
        /// </summary>
        private System.IObservable<System.String> GetAndObserveSignupErrorMessageCleared()
        {
            return  System.Reactive.Linq.Observable.Merge
            (
                ObserveFieldWithErrorChanged(Password.Value, PasswordValidation.Value), 
                ObserveFieldWithErrorChanged(Username.Value, UsernameValidation.Value), 
                ObserveFieldWithErrorChanged(Email.Value, EmailValidation.Value)
            ).StartWithUnit(velneNex.Umbrella.Concurrency.Schedulers.Default)
            .Select(_ => 
            {
                  return string.Empty; 
            });
        }
        
        private System.IObservable<ApplicationFramework.Views.Controls.InputValidationState> ObserveUserCredentialsForValidation(System.IObservable<System.String> credentialsObservable, System.String nameOfPropertyToValidate)
        {
            // Skip(1) drops the first value the field emits, so the form is not validated before
            // the user types. Throttle waits for 300 ms of quiet, so quick typing of "a", "ab",
            // "abc" validates only "abc".
            return  System.Reactive.Linq.Observable.Skip(credentialsObservable, 1)
            .Throttle(System.TimeSpan.FromMilliseconds(300), velneNex.Umbrella.Concurrency.Schedulers.Default)
            .SelectManyDisposePrevious((string value) => 
            {
                // A cleared field reports Unknown without calling the service, so an empty input
                // is neither valid nor invalid.
                if (!value.HasValue())
                {
                    return  System.Reactive.Linq.Observable.Return(ApplicationFramework.Views.Controls.InputValidationState.Unknown, velneNex.Umbrella.Concurrency.Schedulers.Default);
                }
                
                // Concat first emits Loading, then the service result once
                // ExecuteCredentialsValidation completes, so the view can show progress while the
                // request runs.
                return  System.Reactive.Linq.Observable.Concat
                (
                    System.Reactive.Linq.Observable.Return(ApplicationFramework.Views.Controls.InputValidationState.Loading, velneNex.Umbrella.Concurrency.Schedulers.Default),
                    System.Reactive.Linq.Observable.FromAsync((System.Threading.CancellationToken ct) => 
                    {
                        return  ExecuteCredentialsValidation(ct, nameOfPropertyToValidate, value);    
                    }
                    )
                );

            }
            );
        }
        
        private async System.Threading.Tasks.Task<ApplicationFramework.Views.Controls.InputValidationState> ExecuteCredentialsValidation(System.Threading.CancellationToken ct, System.String propertyName, System.String propertyToValidate)
        {
             // The service is asked with the field's key name and text, and its validation state
             // decides both the returned value and which message property, if any, is updated.
             Solridex.Business.Entities.CredentialsValidationResult result = await this.BusinessServices().Authentication.ValidateCredentials(ct, propertyName, propertyToValidate);
            
            if (result.ValidationState == Solridex.Entities.Enums.Authentication.UserCredentialsValidationState.Invalid)
            {
                // A key other than the three listed updates no message but still returns the
                // mapped state.
                switch(propertyName)
                {
                    case "Email":
                        await UpdateErrorMessage(ct, EmailErrorMessage, result.ErrorMessage);
                        break;
                    case "Username":
                        await UpdateErrorMessage(ct, UsernameErrorMessage, result.ErrorMessage);
                        break;
                    case "Password":
                        await UpdateErrorMessage(ct, PasswordErrorMessage, result.ErrorMessage);
                        break;
                }
            }
            else
            {
                // Only a Valid result clears the shared sign-up message. Any state other than
                // Invalid or Valid leaves the messages unchanged.
                if (result.ValidationState == UserCredentialsValidationState.Valid)
                {
                    SignUpErrorMessage.Value.OnNext(string.Empty);
                }
            }
            
            
            return  result.ValidationState.ToInputValidationState();
        }
        
        private async System.Threading.Tasks.Task UpdateErrorMessage(System.Threading.CancellationToken ct, velneNex.Umbrella.Presentation.Light.IDynamicProperty<System.String> errorProperty, System.String errorMessage)
        {
            // Picks the stored message in three cases. With a network connection and a non-blank
            // message, the service's text is used. Without a network connection, the
            // NoNetwork_Body resource is used. With a network connection but a blank or whitespace
            // message, control falls through to the generic resource string.
            if (await this.Services().ApplicationState.GetHasNetwork(ct))
            {
                if(errorMessage.HasValueTrimmed())
                {
                    errorProperty.Value.OnNext(errorMessage);
                    return;
                }
            }
            else
            {
                errorProperty.Value.OnNext(await this.Resources().GetStringAsync("NoNetwork_Body"));
                return;
            
            }
            
            var genericErrorMessage = await this.Resources().GetStringAsync("GenericUnknowError");
            errorProperty.Value.OnNext(genericErrorMessage);
        }
        
        private System.IObservable<System.Boolean> ObserveCanSignUp(System.IObservable<System.Boolean> isContinuingFacebookAuth)
        {
            // CombineLatest emits only after all six sources have produced a value. StartWith
            // supplies one false first (new Boolean[1] holds a single default false), so SignUp
            // starts disabled until every input reports.
            return System.Reactive.Linq.Observable.StartWith
            (
                System.Reactive.Linq.Observable.CombineLatest
                (
                    EmailValidation.Value,
                    UsernameValidation.Value,
                    PasswordValidation.Value,
                    this.BusinessServices().Authentication.GetAndObserveIsLoggedIn(),
                    ObserveIsExecutingFacebookAuth(),
                    isContinuingFacebookAuth,
                    (emailValidation, userNameValidation, passwordValidation, isLoggedin, IsSigningUpWithFacebook, isContinuing) =>
                    {
                        // Sign-up requires all three fields to be Valid, no logged-in user, no
                        // running Facebook command and no continuing Facebook flow. A Loading or
                        // Unknown field keeps it disabled.
                        return emailValidation == InputValidationState.Valid &&
                               userNameValidation == InputValidationState.Valid &&
                               passwordValidation == InputValidationState.Valid &&
                               !isLoggedin && !IsSigningUpWithFacebook &&!isContinuing;
                    }
                ),
                new System.Boolean[1]
            );
        }
        
        private System.IObservable<System.Boolean> ObserveCanAuthenticateWithFacebook(System.IObservable<System.Boolean> isContinuingFacebookAuth)
        {
            // Facebook authentication is blocked while a Facebook flow is continuing or executing,
            // while a user is logged in, or while SignUp is running. This, together with
            // ObserveCanSignUp, keeps the two commands from running together.
            return System.Reactive.Linq.Observable.CombineLatest
            (
                isContinuingFacebookAuth,
                ObserveIsExecutingFacebookAuth(),
                this.BusinessServices().Authentication.GetAndObserveIsLoggedIn(),
                ObserveIsExecutingSignUp(),
                (isContinuing, isExecuting, isLoggedIn, IsSigninUp) => 
                {
                    return !isContinuing && !isExecuting && !isLoggedIn && !IsSigninUp;    
                }
            );
        }
        
        private System.IObservable<System.Boolean> ObserveIsExecutingFacebookAuth()
        {
            // The leading false lets CombineLatest in the enabling observables produce a value
            // before the Facebook command has ever reported its executing state.
            return System.Reactive.Linq.Observable.StartWith<System.Boolean>(AuthenticateWithFacebook.Value.ObserveIsExecuting(), new System.Boolean[] { false });
        }
        
        private System.IObservable<System.Boolean> ObserveIsExecutingSignUp()
        {
            // As with the Facebook command, a leading false keeps CombineLatest from waiting on a
            // SignUp run that has not happened yet.
            return System.Reactive.Linq.Observable.StartWith<System.Boolean>(SignUp.Value.ObserveIsExecuting(), new System.Boolean[] { false });
        }
        
        private async System.Threading.Tasks.Task ExecuteSignUp(System.Threading.CancellationToken ct)
        {
            try
            {
                // Each property is awaited to get its current value, and the three values are
                // passed in the order email, username, password.
                await this.BusinessServices().Authentication.SolridexSignUp(ct, await Email, await Username, await Password);
            }
            catch(SolridexClientException ex)
            {
                SignUpErrorMessage.Value.OnNext(ex.Response.GetErrorMessage());
            }
        }
        
        /// <summary>
        /// Shows or hides the message for one field in SignUpErrorMessage. For example, with Email
        /// current and its message showing, toggling Email clears it. Toggling Password instead
        /// sets CurrentErrorType to Password and shows the password message.
        /// </summary>
        private async System.Threading.Tasks.Task ToggleErrorMessage(System.Threading.CancellationToken ct, Solridex.Presentation.Entities.ValidationErrorType errorType)
        {
            var currentErrorType = await CurrentErrorType;
            var signUpErrorMessage = await SignUpErrorMessage;
            
            // CurrentErrorType is not reset when the message is hidden, so toggling the same field
            // again reaches the switch below and shows its message again.
            if (currentErrorType == errorType && signUpErrorMessage.HasValueTrimmed())
            {
                SignUpErrorMessage.Value.OnNext(string.Empty);
                return;
            }

            // None has no stored message, so it stops here without changing the current type or
            // the shown message.
            if (errorType == ValidationErrorType.None)
            {
                return;
            }
            
            if (currentErrorType != errorType)
            {
                CurrentErrorType.Value.OnNext(errorType);
            }
            
            // The field's stored message is copied as is, so an empty stored message leaves
            // SignUpErrorMessage empty even though CurrentErrorType changed.
            switch(errorType)
            {
                case ValidationErrorType.Email:
                    var emailErrorMessage = await EmailErrorMessage;
                    SignUpErrorMessage.Value.OnNext(emailErrorMessage);
                    break;
                case ValidationErrorType.Password:
                    var passwordErrorMessage = await PasswordErrorMessage;
                    SignUpErrorMessage.Value.OnNext(passwordErrorMessage);
                    break;
                case ValidationErrorType.Username:
                    var usernameErrorMessage = await UsernameErrorMessage;
                    SignUpErrorMessage.Value.OnNext(usernameErrorMessage);
                    break;
            }
        }
    }
}
