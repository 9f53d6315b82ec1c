using System;
using System.Collections.Generic;
namespace velneNex.Umbrella.Views.Umbrella_Views_WPA81_XamlTypeInfo {
    ///<summary>
    /// XamlTypeInfoProvider
    ///</summary>
    internal partial class XamlTypeInfoProvider {
        private System.Collections.Generic.Dictionary<string, global::Windows.UI.Xaml.Markup.IXamlType> _xamlTypeCacheByName = new System.Collections.Generic.Dictionary<string, global::Windows.UI.Xaml.Markup.IXamlType>();
        private System.Collections.Generic.Dictionary<global::System.Type, global::Windows.UI.Xaml.Markup.IXamlType> _xamlTypeCacheByType = new System.Collections.Generic.Dictionary<global::System.Type, global::Windows.UI.Xaml.Markup.IXamlType>();
        private System.Collections.Generic.Dictionary<string, global::Windows.UI.Xaml.Markup.IXamlMember> _xamlMembers = new System.Collections.Generic.Dictionary<string, global::Windows.UI.Xaml.Markup.IXamlMember>();
        public XamlTypeInfoProvider() {
        }
    }

    /// XamlSystemBaseType
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks","4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class XamlSystemBaseType : global::Windows.UI.Xaml.Markup.IXamlType {
        string _fullName;
        global::System.Type _underlyingType;

        public XamlSystemBaseType(string fullName, global::System.Type underlyingType) {
            _fullName = fullName;
            _underlyingType = underlyingType;
        }
    
        public string FullName { get { return _fullName; } }
    
        public global::System.Type UnderlyingType { get { return _underlyingType; } }
    
        public virtual global::Windows.UI.Xaml.Markup.IXamlType BaseType {
            get {
                throw new global::System.NotImplementedException();
            }
        }
    
        public virtual global::Windows.UI.Xaml.Markup.IXamlMember ContentProperty {
            get {
                throw new global::System.NotImplementedException();
            }
        }
    
        public virtual global::Windows.UI.Xaml.Markup.IXamlMember GetMember(string name) {
            throw new global::System.NotImplementedException();
        }
    
        public virtual bool IsArray {
            get {
                throw new global::System.NotImplementedException();
            }
        }
    
        public virtual bool IsCollection {
            get {
                throw new global::System.NotImplementedException();
            }
        }
    
        public virtual bool IsConstructible {
            get {
                throw new global::System.NotImplementedException();
            }
        }
    
        public virtual bool IsDictionary {
            get {
                throw new global::System.NotImplementedException();
            }
        }
    
        public virtual bool IsMarkupExtension {
            get {
                throw new global::System.NotImplementedException();
            }
        }
    
        public virtual bool IsBindable {
            get {
                throw new global::System.NotImplementedException();
            }
        }
    
        public virtual bool IsReturnTypeStub {
            get {
                throw new global::System.NotImplementedException();
            }
        }
    
        public virtual bool IsLocalType {
            get {
                throw new global::System.NotImplementedException();
            }
        }
    
        public virtual global::Windows.UI.Xaml.Markup.IXamlType ItemType {
            get {
                throw new global::System.NotImplementedException();
            }
        }
    
        public virtual global::Windows.UI.Xaml.Markup.IXamlType KeyType {
            get {
                throw new global::System.NotImplementedException();
            }
        }
    
        public virtual object ActivateInstance() {
            throw new global::System.NotImplementedException();
        }
    
        public virtual void AddToMap(object instance, object key, object item) {
            throw new global::System.NotImplementedException();
        }
    
        public virtual void AddToVector(object instance, object item) {
            throw new global::System.NotImplementedException();
        }
    
        public virtual void RunInitializer() {
            throw new global::System.NotImplementedException();
        }
    
        public virtual object CreateFromString(string input) {
            throw new global::System.NotImplementedException();
        }

    }

    /// XamlUserType
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks","4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class XamlUserType : XamlSystemBaseType {
        XamlTypeInfoProvider _provider;
        global::Windows.UI.Xaml.Markup.IXamlType _baseType;
        bool _isArray;
        bool _isMarkupExtension;
        bool _isBindable;
        bool _isReturnTypeStub;
        bool _isLocalType;
        string _contentPropertyName;
        string _itemTypeName;
        string _keyTypeName;
        System.Collections.Generic.Dictionary<string, string> _memberNames;
        System.Collections.Generic.Dictionary<string, object> _enumValues;

        public XamlUserType(XamlTypeInfoProvider provider, string fullName, global::System.Type fullType, global::Windows.UI.Xaml.Markup.IXamlType baseType) : base(fullName, fullType) {
            _provider = provider;
            _baseType = baseType;
        }

        public override global::Windows.UI.Xaml.Markup.IXamlType BaseType {
            get {
                  return _baseType;
            }
        }

        public override bool IsArray {
            get {
                  return _isArray;
            }
        }

        public override bool IsCollection {
            get {
                  return CollectionAdd != null;
            }
        }

        public override bool IsConstructible {
            get {
                   return this.Activator != null;
            }
        }

        public override bool IsDictionary {
            get {
                  return DictionaryAdd != null;
            }
        }

        public override bool IsMarkupExtension {
            get {
                  return _isMarkupExtension;
            }
        }

        public override bool IsBindable {
            get {
                  return _isBindable;
            }
        }

        public override bool IsReturnTypeStub {
            get {
                  return _isReturnTypeStub;
            }
        }

        public override bool IsLocalType {
            get {
                  return _isLocalType;
            }
        }

        public override global::Windows.UI.Xaml.Markup.IXamlMember ContentProperty {
            get {
                  return _provider.GetMemberByLongName(_contentPropertyName);
            }
        }

        public override global::Windows.UI.Xaml.Markup.IXamlType ItemType {
            get {
                  return _provider.GetXamlTypeByName(_itemTypeName);
            }
        }

        public override global::Windows.UI.Xaml.Markup.IXamlType KeyType {
            get {
                  return _provider.GetXamlTypeByName(_keyTypeName);
            }
        }

        public override global::Windows.UI.Xaml.Markup.IXamlMember GetMember(string name) {
            if(_memberNames == null) {
                return null;
            }
            string longName;
            if(_memberNames.TryGetValue(name, out longName)) {
                return _provider.GetMemberByLongName(longName);
            }
            return null;
        }

        public override object ActivateInstance() {
            return Activator();
        }

        public override void AddToMap(object instance, object key, object item) {
            DictionaryAdd(instance, key, item);
        }

        public override void AddToVector(object instance, object item) {
            CollectionAdd(instance, item);
        }

        public override void RunInitializer() {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(UnderlyingType.TypeHandle);
        }

        public override object CreateFromString(string input) {
            if (_enumValues != null) {
                int value = 0;

                foreach (var valueString in input.Split(',')) {
                    object enumValue;

                    var currentValue = 0;

                    try {
                        if (_enumValues.TryGetValue(valueString.Trim(), out enumValue)) {
                            currentValue = System.Convert.ToInt32(enumValue);
                        }
                        else {
                            try {
                                currentValue = System.Convert.ToInt32(valueString.Trim());
                            } 
                            catch (FormatException) {
                                foreach (var key in _enumValues.Keys) {
                                    if (string.Compare(valueString.Trim(), key, System.StringComparison.OrdinalIgnoreCase) == 0 && _enumValues.TryGetValue(key.Trim(), out enumValue)) {
                                        currentValue = System.Convert.ToInt32(enumValue);
                                        break;     
                                    }
                                }
                            }
                        }

                        value |= currentValue;        
                        
                    }
                    catch (FormatException) {
                         throw new ArgumentException(input, FullName);   
                    }
                }

                return value;
            }
            throw new ArgumentException(input, FullName);

        }

        public Activator Activator { get; set; }
    
        public AddToCollection CollectionAdd { get; set; }
    
        public AddToDictionary DictionaryAdd { get; set; }
    
        public void SetContentPropertyName(string contentPropertyName) {
            _contentPropertyName = contentPropertyName;
        }

        public void SetIsArray() {
            _isArray = true;
        }
        
        public void SetIsMarkupExtension() {
            _isMarkupExtension = true;
        }

        public void SetIsBindable() {
            _isBindable = true;
        }

        public void SetIsReturnTypeStub() {
            _isReturnTypeStub = true;
        }

        public void SetIsLocalType() {
            _isLocalType = true;
        }
        public void SetItemTypeName(string itemTypeName) {
            _itemTypeName = itemTypeName;
        }

        public void SetKeyTypeName(string keyTypeName) {
            _keyTypeName = keyTypeName;
        }

        public void AddMemberName(string shortName) {
            if(_memberNames == null) {
                _memberNames = new System.Collections.Generic.Dictionary<string, string>();
            }
            _memberNames.Add(shortName,FullName + "." + shortName);
        }
        
        public void AddEnumValue(string name, object value) {
            if (_enumValues == null) {
                _enumValues = new System.Collections.Generic.Dictionary<string, object>();
            }
            _enumValues.Add(name,value);
        }
    }

}
