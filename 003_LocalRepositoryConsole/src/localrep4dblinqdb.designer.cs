namespace LocalRepositoryConsole
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using System.ComponentModel;
    using System;

    [global::System.Data.Linq.Mapping.DatabaseAttribute(Name="LocalRepository")]
    public class LocalRepositoryDataContext : System.Data.Linq.DataContext
    {
        private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();
        
        public LocalRepositoryDataContext(string connection) : 
                base(connection, mappingSource)
        {
        }
        
        public System.Data.Linq.Table<Endpoint> Endpoints
        {
            get
            {
                return this.GetTable<Endpoint>();
            }
        }
        
        public System.Data.Linq.Table<Contract> Contracts
        {
            get
            {
                return this.GetTable<Contract>();
            }
        }
        
        public System.Data.Linq.Table<Binding> Bindings
        {
            get
            {
                return this.GetTable<Binding>();
            }
        }
        
        public System.Data.Linq.Table<Wsdl> Wsdls
        {
            get
            {
                return this.GetTable<Wsdl>();
            }
        }
        
        public System.Data.Linq.Table<Schema> Schemas
        {
            get
            {
                return this.GetTable<Schema>();
            }
        }
        
        public System.Data.Linq.Table<Message> Messages
        {
            get
            {
                return this.GetTable<Message>();
            }
        }
        
        public System.Data.Linq.Table<Operation> Operations
        {
            get
            {
                return this.GetTable<Operation>();
            }
        }
        
        public System.Data.Linq.Table<GroupOfOperation> GroupOfOperations
        {
            get
            {
                return this.GetTable<GroupOfOperation>();
            }
        }
        
        public System.Data.Linq.Table<ProtectionLevel> ProtectionLevels
        {
            get
            {
                return this.GetTable<ProtectionLevel>();
            }
        }
        
        public System.Data.Linq.Table<SessionMode> SessionModes
        {
            get
            {
                return this.GetTable<SessionMode>();
            }
        }
    }
    
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Endpoints")]
    public class Endpoint : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        
        private System.Guid _id;
        
        private string _name;
        
        private string _version;
        
        private System.DateTime _createdDT;
        
        private System.Nullable<System.DateTime> _updatedDT;
        
        private string _address;
        
        private System.Guid _contractId;
        
        private System.Guid _bindingId;
        
        private string _bindingName;
        
        private string _bindingNamespace;
        
        private string _listenUri;
        
        private string _listenUriMode;
        
        private string _behaviorConfiguration;
        
        private System.Nullable<System.Guid> _policyId;
        
        private System.Nullable<System.Guid> _wsdlId;
        
        private string _sourceUrl;
        
        private string _description;
        
        private string _tag;
        
        private EntityRef<Binding> _Binding;
        
        private EntityRef<Contract> _Contract;
        
        private EntityRef<Wsdl> _Wsdl;

        public Endpoint()
        {
            this._Binding = default(EntityRef<Binding>);
            this._Contract = default(EntityRef<Contract>);
            this._Wsdl = default(EntityRef<Wsdl>);
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid id
        {
            get
            {
                return this._id;
            }
            set
            {
                if ((this._id != value))
                {
                    this.SendPropertyChanging();
                    this._id = value;
                    this.SendPropertyChanged("id");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_name", DbType="VarChar(256) NOT NULL", CanBeNull=false)]
        public string name
        {
            get
            {
                return this._name;
            }
            set
            {
                if ((this._name != value))
                {
                    this.SendPropertyChanging();
                    this._name = value;
                    this.SendPropertyChanged("name");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_version", DbType="VarChar(24) NOT NULL", CanBeNull=false)]
        public string version
        {
            get
            {
                return this._version;
            }
            set
            {
                if ((this._version != value))
                {
                    this.SendPropertyChanging();
                    this._version = value;
                    this.SendPropertyChanged("version");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_createdDT", DbType="DateTime NOT NULL")]
        public System.DateTime createdDT
        {
            get
            {
                return this._createdDT;
            }
            set
            {
                if ((this._createdDT != value))
                {
                    this.SendPropertyChanging();
                    this._createdDT = value;
                    this.SendPropertyChanged("createdDT");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_updatedDT", DbType="DateTime")]
        public System.Nullable<System.DateTime> updatedDT
        {
            get
            {
                return this._updatedDT;
            }
            set
            {
                if ((this._updatedDT != value))
                {
                    this.SendPropertyChanging();
                    this._updatedDT = value;
                    this.SendPropertyChanged("updatedDT");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_address", DbType="VarChar(256) NOT NULL", CanBeNull=false)]
        public string address
        {
            get
            {
                return this._address;
            }
            set
            {
                if ((this._address != value))
                {
                    this.SendPropertyChanging();
                    this._address = value;
                    this.SendPropertyChanged("address");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_contractId", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid contractId
        {
            get
            {
                return this._contractId;
            }
            set
            {
                if ((this._contractId != value))
                {
                    if (this._Contract.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._contractId = value;
                    this.SendPropertyChanged("contractId");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bindingId", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid bindingId
        {
            get
            {
                return this._bindingId;
            }
            set
            {
                if ((this._bindingId != value))
                {
                    if (this._Binding.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._bindingId = value;
                    this.SendPropertyChanged("bindingId");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bindingName", DbType="VarChar(256)")]
        public string bindingName
        {
            get
            {
                return this._bindingName;
            }
            set
            {
                if ((this._bindingName != value))
                {
                    this.SendPropertyChanging();
                    this._bindingName = value;
                    this.SendPropertyChanged("bindingName");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bindingNamespace", DbType="VarChar(256)")]
        public string bindingNamespace
        {
            get
            {
                return this._bindingNamespace;
            }
            set
            {
                if ((this._bindingNamespace != value))
                {
                    this.SendPropertyChanging();
                    this._bindingNamespace = value;
                    this.SendPropertyChanged("bindingNamespace");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_listenUri", DbType="VarChar(256)")]
        public string listenUri
        {
            get
            {
                return this._listenUri;
            }
            set
            {
                if ((this._listenUri != value))
                {
                    this.SendPropertyChanging();
                    this._listenUri = value;
                    this.SendPropertyChanged("listenUri");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_listenUriMode", DbType="VarChar(256)")]
        public string listenUriMode
        {
            get
            {
                return this._listenUriMode;
            }
            set
            {
                if ((this._listenUriMode != value))
                {
                    this.SendPropertyChanging();
                    this._listenUriMode = value;
                    this.SendPropertyChanged("listenUriMode");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_behaviorConfiguration", DbType="VarChar(256)")]
        public string behaviorConfiguration
        {
            get
            {
                return this._behaviorConfiguration;
            }
            set
            {
                if ((this._behaviorConfiguration != value))
                {
                    this.SendPropertyChanging();
                    this._behaviorConfiguration = value;
                    this.SendPropertyChanged("behaviorConfiguration");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_policyId", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> policyId
        {
            get
            {
                return this._policyId;
            }
            set
            {
                if ((this._policyId != value))
                {
                    this.SendPropertyChanging();
                    this._policyId = value;
                    this.SendPropertyChanged("policyId");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_wsdlId", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> wsdlId
        {
            get
            {
                return this._wsdlId;
            }
            set
            {
                if ((this._wsdlId != value))
                {
                    if (this._Wsdl.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._wsdlId = value;
                    this.SendPropertyChanged("wsdlId");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_sourceUrl", DbType="VarChar(256)")]
        public string sourceUrl
        {
            get
            {
                return this._sourceUrl;
            }
            set
            {
                if ((this._sourceUrl != value))
                {
                    this.SendPropertyChanging();
                    this._sourceUrl = value;
                    this.SendPropertyChanged("sourceUrl");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_description", DbType="VarChar(512)")]
        public string description
        {
            get
            {
                return this._description;
            }
            set
            {
                if ((this._description != value))
                {
                    this.SendPropertyChanging();
                    this._description = value;
                    this.SendPropertyChanged("description");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_tag", DbType="VarChar(2048)")]
        public string tag
        {
            get
            {
                return this._tag;
            }
            set
            {
                if ((this._tag != value))
                {
                    this.SendPropertyChanging();
                    this._tag = value;
                    this.SendPropertyChanged("tag");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Binding_Endpoint", Storage="_Binding", ThisKey="bindingId", OtherKey="id", IsForeignKey=true)]
        public Binding Binding
        {
            get
            {
                return this._Binding.Entity;
            }
            set
            {
                Binding previousValue = this._Binding.Entity;
                if (((previousValue != value) 
                            || (this._Binding.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._Binding.Entity = null;
                        previousValue.Endpoints.Remove(this);
                    }
                    this._Binding.Entity = value;
                    if ((value != null))
                    {
                        value.Endpoints.Add(this);
                        this._bindingId = value.id;
                    }
                    else
                    {
                        this._bindingId = default(System.Guid);
                    }
                    this.SendPropertyChanged("Binding");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Contract_Endpoint", Storage="_Contract", ThisKey="contractId", OtherKey="id", IsForeignKey=true)]
        public Contract Contract
        {
            get
            {
                return this._Contract.Entity;
            }
            set
            {
                Contract previousValue = this._Contract.Entity;
                if (((previousValue != value) 
                            || (this._Contract.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._Contract.Entity = null;
                        previousValue.Endpoints.Remove(this);
                    }
                    this._Contract.Entity = value;
                    if ((value != null))
                    {
                        value.Endpoints.Add(this);
                        this._contractId = value.id;
                    }
                    else
                    {
                        this._contractId = default(System.Guid);
                    }
                    this.SendPropertyChanged("Contract");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Wsdl_Endpoint", Storage="_Wsdl", ThisKey="wsdlId", OtherKey="id", IsForeignKey=true)]
        public Wsdl Wsdl
        {
            get
            {
                return this._Wsdl.Entity;
            }
            set
            {
                Wsdl previousValue = this._Wsdl.Entity;
                if (((previousValue != value) 
                            || (this._Wsdl.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._Wsdl.Entity = null;
                        previousValue.Endpoints.Remove(this);
                    }
                    this._Wsdl.Entity = value;
                    if ((value != null))
                    {
                        value.Endpoints.Add(this);
                        this._wsdlId = value.id;
                    }
                    else
                    {
                        this._wsdlId = default(Nullable<System.Guid>);
                    }
                    this.SendPropertyChanged("Wsdl");
                }
            }
        }
        
        public event PropertyChangingEventHandler PropertyChanging;
        
        public event PropertyChangedEventHandler PropertyChanged;
        
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Contracts")]
    public class Contract : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        
        private System.Guid _id;
        
        private string _configurationName;
        
        private string _version;
        
        private string _typeFullName;
        
        private System.DateTime _createdDT;
        
        private string _name;
        
        private string _namespace;
        
        private byte _sessionMode;
        
        private byte _protectionLevel;
        
        private string _sourceUrl;
        
        private string _preview;
        
        private string _description;
        
        private EntitySet<Endpoint> _Endpoints;
        
        private EntityRef<ProtectionLevel> _ProtectionLevel1;
        
        private EntityRef<SessionMode> _SessionMode1;

        public Contract()
        {
            this._Endpoints = new EntitySet<Endpoint>(new Action<Endpoint>(this.attach_Endpoints), new Action<Endpoint>(this.detach_Endpoints));
            this._ProtectionLevel1 = default(EntityRef<ProtectionLevel>);
            this._SessionMode1 = default(EntityRef<SessionMode>);
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid id
        {
            get
            {
                return this._id;
            }
            set
            {
                if ((this._id != value))
                {
                    this.SendPropertyChanging();
                    this._id = value;
                    this.SendPropertyChanged("id");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_configurationName", DbType="VarChar(256) NOT NULL", CanBeNull=false)]
        public string configurationName
        {
            get
            {
                return this._configurationName;
            }
            set
            {
                if ((this._configurationName != value))
                {
                    this.SendPropertyChanging();
                    this._configurationName = value;
                    this.SendPropertyChanged("configurationName");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_version", DbType="VarChar(24) NOT NULL", CanBeNull=false)]
        public string version
        {
            get
            {
                return this._version;
            }
            set
            {
                if ((this._version != value))
                {
                    this.SendPropertyChanging();
                    this._version = value;
                    this.SendPropertyChanged("version");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_typeFullName", DbType="VarChar(256)")]
        public string typeFullName
        {
            get
            {
                return this._typeFullName;
            }
            set
            {
                if ((this._typeFullName != value))
                {
                    this.SendPropertyChanging();
                    this._typeFullName = value;
                    this.SendPropertyChanged("typeFullName");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_createdDT", DbType="DateTime NOT NULL")]
        public System.DateTime createdDT
        {
            get
            {
                return this._createdDT;
            }
            set
            {
                if ((this._createdDT != value))
                {
                    this.SendPropertyChanging();
                    this._createdDT = value;
                    this.SendPropertyChanged("createdDT");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_name", DbType="VarChar(256)")]
        public string name
        {
            get
            {
                return this._name;
            }
            set
            {
                if ((this._name != value))
                {
                    this.SendPropertyChanging();
                    this._name = value;
                    this.SendPropertyChanged("name");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name="namespace", Storage="_namespace", DbType="VarChar(256)")]
        public string @namespace
        {
            get
            {
                return this._namespace;
            }
            set
            {
                if ((this._namespace != value))
                {
                    this.SendPropertyChanging();
                    this._namespace = value;
                    this.SendPropertyChanged("@namespace");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_sessionMode", DbType="TinyInt NOT NULL")]
        public byte sessionMode
        {
            get
            {
                return this._sessionMode;
            }
            set
            {
                if ((this._sessionMode != value))
                {
                    if (this._SessionMode1.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._sessionMode = value;
                    this.SendPropertyChanged("sessionMode");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_protectionLevel", DbType="TinyInt NOT NULL")]
        public byte protectionLevel
        {
            get
            {
                return this._protectionLevel;
            }
            set
            {
                if ((this._protectionLevel != value))
                {
                    if (this._ProtectionLevel1.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._protectionLevel = value;
                    this.SendPropertyChanged("protectionLevel");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_sourceUrl", DbType="VarChar(256)")]
        public string sourceUrl
        {
            get
            {
                return this._sourceUrl;
            }
            set
            {
                if ((this._sourceUrl != value))
                {
                    this.SendPropertyChanging();
                    this._sourceUrl = value;
                    this.SendPropertyChanged("sourceUrl");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_preview", DbType="VarChar(1024)")]
        public string preview
        {
            get
            {
                return this._preview;
            }
            set
            {
                if ((this._preview != value))
                {
                    this.SendPropertyChanging();
                    this._preview = value;
                    this.SendPropertyChanged("preview");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_description", DbType="VarChar(512)")]
        public string description
        {
            get
            {
                return this._description;
            }
            set
            {
                if ((this._description != value))
                {
                    this.SendPropertyChanging();
                    this._description = value;
                    this.SendPropertyChanged("description");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Contract_Endpoint", Storage="_Endpoints", ThisKey="id", OtherKey="contractId")]
        public EntitySet<Endpoint> Endpoints
        {
            get
            {
                return this._Endpoints;
            }
            set
            {
                this._Endpoints.Assign(value);
            }
        }
        
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="ProtectionLevel_Contract", Storage="_ProtectionLevel1", ThisKey="protectionLevel", OtherKey="id", IsForeignKey=true)]
        public ProtectionLevel ProtectionLevel1
        {
            get
            {
                return this._ProtectionLevel1.Entity;
            }
            set
            {
                ProtectionLevel previousValue = this._ProtectionLevel1.Entity;
                if (((previousValue != value) 
                            || (this._ProtectionLevel1.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._ProtectionLevel1.Entity = null;
                        previousValue.Contracts.Remove(this);
                    }
                    this._ProtectionLevel1.Entity = value;
                    if ((value != null))
                    {
                        value.Contracts.Add(this);
                        this._protectionLevel = value.id;
                    }
                    else
                    {
                        this._protectionLevel = ((byte)(0));
                    }
                    this.SendPropertyChanged("ProtectionLevel1");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="SessionMode_Contract", Storage="_SessionMode1", ThisKey="sessionMode", OtherKey="id", IsForeignKey=true)]
        public SessionMode SessionMode1
        {
            get
            {
                return this._SessionMode1.Entity;
            }
            set
            {
                SessionMode previousValue = this._SessionMode1.Entity;
                if (((previousValue != value) 
                            || (this._SessionMode1.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._SessionMode1.Entity = null;
                        previousValue.Contracts.Remove(this);
                    }
                    this._SessionMode1.Entity = value;
                    if ((value != null))
                    {
                        value.Contracts.Add(this);
                        this._sessionMode = value.id;
                    }
                    else
                    {
                        this._sessionMode = ((byte)(0));
                    }
                    this.SendPropertyChanged("SessionMode1");
                }
            }
        }
        
        public event PropertyChangingEventHandler PropertyChanging;
        
        public event PropertyChangedEventHandler PropertyChanged;
        
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        private void attach_Endpoints(Endpoint entity)
        {
            this.SendPropertyChanging();
            entity.Contract = this;
        }
        
        private void detach_Endpoints(Endpoint entity)
        {
            this.SendPropertyChanging();
            entity.Contract = null;
        }
    }
    
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Bindings")]
    public class Binding : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        
        private System.Guid _id;
        
        private string _name;
        
        private string _version;
        
        private System.DateTime _createdDT;
        
        private System.Xml.Linq.XElement _body;
        
        private string _description;
        
        private string _sourceUrl;
        
        private EntitySet<Endpoint> _Endpoints;

        public Binding()
        {
            this._Endpoints = new EntitySet<Endpoint>(new Action<Endpoint>(this.attach_Endpoints), new Action<Endpoint>(this.detach_Endpoints));
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid id
        {
            get
            {
                return this._id;
            }
            set
            {
                if ((this._id != value))
                {
                    this.SendPropertyChanging();
                    this._id = value;
                    this.SendPropertyChanged("id");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_name", DbType="VarChar(256) NOT NULL", CanBeNull=false)]
        public string name
        {
            get
            {
                return this._name;
            }
            set
            {
                if ((this._name != value))
                {
                    this.SendPropertyChanging();
                    this._name = value;
                    this.SendPropertyChanged("name");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_version", DbType="VarChar(24) NOT NULL", CanBeNull=false)]
        public string version
        {
            get
            {
                return this._version;
            }
            set
            {
                if ((this._version != value))
                {
                    this.SendPropertyChanging();
                    this._version = value;
                    this.SendPropertyChanged("version");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_createdDT", DbType="DateTime NOT NULL")]
        public System.DateTime createdDT
        {
            get
            {
                return this._createdDT;
            }
            set
            {
                if ((this._createdDT != value))
                {
                    this.SendPropertyChanging();
                    this._createdDT = value;
                    this.SendPropertyChanged("createdDT");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_body", DbType="Xml NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
        public System.Xml.Linq.XElement body
        {
            get
            {
                return this._body;
            }
            set
            {
                if ((this._body != value))
                {
                    this.SendPropertyChanging();
                    this._body = value;
                    this.SendPropertyChanged("body");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_description", DbType="VarChar(512)")]
        public string description
        {
            get
            {
                return this._description;
            }
            set
            {
                if ((this._description != value))
                {
                    this.SendPropertyChanging();
                    this._description = value;
                    this.SendPropertyChanged("description");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_sourceUrl", DbType="VarChar(256)")]
        public string sourceUrl
        {
            get
            {
                return this._sourceUrl;
            }
            set
            {
                if ((this._sourceUrl != value))
                {
                    this.SendPropertyChanging();
                    this._sourceUrl = value;
                    this.SendPropertyChanged("sourceUrl");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Binding_Endpoint", Storage="_Endpoints", ThisKey="id", OtherKey="bindingId")]
        public EntitySet<Endpoint> Endpoints
        {
            get
            {
                return this._Endpoints;
            }
            set
            {
                this._Endpoints.Assign(value);
            }
        }
        
        public event PropertyChangingEventHandler PropertyChanging;
        
        public event PropertyChangedEventHandler PropertyChanged;
        
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        private void attach_Endpoints(Endpoint entity)
        {
            this.SendPropertyChanging();
            entity.Binding = this;
        }
        
        private void detach_Endpoints(Endpoint entity)
        {
            this.SendPropertyChanging();
            entity.Binding = null;
        }
    }
    
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Wsdl")]
    public class Wsdl : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        
        private System.Guid _id;
        
        private string _name;
        
        private string _topic;
        
        private string _version;
        
        private System.DateTime _createdDT;
        
        private System.Nullable<System.DateTime> _updatedDT;
        
        private System.Xml.Linq.XElement _metadata;
        
        private string _description;
        
        private System.Nullable<System.Guid> _contractId;
        
        private string _tag;
        
        private EntitySet<Endpoint> _Endpoints;

        public Wsdl()
        {
            this._Endpoints = new EntitySet<Endpoint>(new Action<Endpoint>(this.attach_Endpoints), new Action<Endpoint>(this.detach_Endpoints));
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid id
        {
            get
            {
                return this._id;
            }
            set
            {
                if ((this._id != value))
                {
                    this.SendPropertyChanging();
                    this._id = value;
                    this.SendPropertyChanged("id");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_name", DbType="VarChar(256) NOT NULL", CanBeNull=false)]
        public string name
        {
            get
            {
                return this._name;
            }
            set
            {
                if ((this._name != value))
                {
                    this.SendPropertyChanging();
                    this._name = value;
                    this.SendPropertyChanged("name");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_topic", DbType="VarChar(256) NOT NULL", CanBeNull=false)]
        public string topic
        {
            get
            {
                return this._topic;
            }
            set
            {
                if ((this._topic != value))
                {
                    this.SendPropertyChanging();
                    this._topic = value;
                    this.SendPropertyChanged("topic");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_version", DbType="VarChar(24) NOT NULL", CanBeNull=false)]
        public string version
        {
            get
            {
                return this._version;
            }
            set
            {
                if ((this._version != value))
                {
                    this.SendPropertyChanging();
                    this._version = value;
                    this.SendPropertyChanged("version");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_createdDT", DbType="DateTime NOT NULL")]
        public System.DateTime createdDT
        {
            get
            {
                return this._createdDT;
            }
            set
            {
                if ((this._createdDT != value))
                {
                    this.SendPropertyChanging();
                    this._createdDT = value;
                    this.SendPropertyChanged("createdDT");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_updatedDT", DbType="DateTime")]
        public System.Nullable<System.DateTime> updatedDT
        {
            get
            {
                return this._updatedDT;
            }
            set
            {
                if ((this._updatedDT != value))
                {
                    this.SendPropertyChanging();
                    this._updatedDT = value;
                    this.SendPropertyChanged("updatedDT");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_metadata", DbType="Xml NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
        public System.Xml.Linq.XElement metadata
        {
            get
            {
                return this._metadata;
            }
            set
            {
                if ((this._metadata != value))
                {
                    this.SendPropertyChanging();
                    this._metadata = value;
                    this.SendPropertyChanged("metadata");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_description", DbType="VarChar(512)")]
        public string description
        {
            get
            {
                return this._description;
            }
            set
            {
                if ((this._description != value))
                {
                    this.SendPropertyChanging();
                    this._description = value;
                    this.SendPropertyChanged("description");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_contractId", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> contractId
        {
            get
            {
                return this._contractId;
            }
            set
            {
                if ((this._contractId != value))
                {
                    this.SendPropertyChanging();
                    this._contractId = value;
                    this.SendPropertyChanged("contractId");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_tag", DbType="VarChar(2048)")]
        public string tag
        {
            get
            {
                return this._tag;
            }
            set
            {
                if ((this._tag != value))
                {
                    this.SendPropertyChanging();
                    this._tag = value;
                    this.SendPropertyChanged("tag");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Wsdl_Endpoint", Storage="_Endpoints", ThisKey="id", OtherKey="wsdlId")]
        public EntitySet<Endpoint> Endpoints
        {
            get
            {
                return this._Endpoints;
            }
            set
            {
                this._Endpoints.Assign(value);
            }
        }
        
        public event PropertyChangingEventHandler PropertyChanging;
        
        public event PropertyChangedEventHandler PropertyChanged;
        
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        private void attach_Endpoints(Endpoint entity)
        {
            this.SendPropertyChanging();
            entity.Wsdl = this;
        }
        
        private void detach_Endpoints(Endpoint entity)
        {
            this.SendPropertyChanging();
            entity.Wsdl = null;
        }
    }
    
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Schemas")]
    public class Schema : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        
        private System.Guid _id;
        
        private string _namespace;
        
        private string _prefix;
        
        private System.Xml.Linq.XElement _schema1;
        
        private string _sourceUrl;
        
        private System.DateTime _createdDT;
        
        private string _description;

        public Schema()
        {
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid id
        {
            get
            {
                return this._id;
            }
            set
            {
                if ((this._id != value))
                {
                    this.SendPropertyChanging();
                    this._id = value;
                    this.SendPropertyChanged("id");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name="namespace", Storage="_namespace", DbType="VarChar(256) NOT NULL", CanBeNull=false)]
        public string @namespace
        {
            get
            {
                return this._namespace;
            }
            set
            {
                if ((this._namespace != value))
                {
                    this.SendPropertyChanging();
                    this._namespace = value;
                    this.SendPropertyChanged("@namespace");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_prefix", DbType="VarChar(256)")]
        public string prefix
        {
            get
            {
                return this._prefix;
            }
            set
            {
                if ((this._prefix != value))
                {
                    this.SendPropertyChanging();
                    this._prefix = value;
                    this.SendPropertyChanged("prefix");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name="schema", Storage="_schema1", DbType="Xml NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
        public System.Xml.Linq.XElement schema1
        {
            get
            {
                return this._schema1;
            }
            set
            {
                if ((this._schema1 != value))
                {
                    this.SendPropertyChanging();
                    this._schema1 = value;
                    this.SendPropertyChanged("schema1");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_sourceUrl", DbType="VarChar(256)")]
        public string sourceUrl
        {
            get
            {
                return this._sourceUrl;
            }
            set
            {
                if ((this._sourceUrl != value))
                {
                    this.SendPropertyChanging();
                    this._sourceUrl = value;
                    this.SendPropertyChanged("sourceUrl");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_createdDT", DbType="DateTime NOT NULL")]
        public System.DateTime createdDT
        {
            get
            {
                return this._createdDT;
            }
            set
            {
                if ((this._createdDT != value))
                {
                    this.SendPropertyChanging();
                    this._createdDT = value;
                    this.SendPropertyChanged("createdDT");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_description", DbType="VarChar(512)")]
        public string description
        {
            get
            {
                return this._description;
            }
            set
            {
                if ((this._description != value))
                {
                    this.SendPropertyChanging();
                    this._description = value;
                    this.SendPropertyChanged("description");
                }
            }
        }
        
        public event PropertyChangingEventHandler PropertyChanging;
        
        public event PropertyChangedEventHandler PropertyChanged;
        
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Messages")]
    public class Message : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        
        private System.Guid _id;
        
        private string _name;
        
        private string _version;
        
        private string _action;
        
        private bool _direction;
        
        private byte _protectionLevel;
        
        private string _schemaType;
        
        private System.Nullable<System.Guid> _schemaId;
        
        private bool _isTyped;
        
        private string _typeFullName;
        
        private System.Xml.Linq.XElement _body;
        
        private System.Xml.Linq.XElement _headers;
        
        private System.DateTime _createdDT;
        
        private string _description;
        
        private string _sourceUrl;
        
        private EntityRef<Schema> _Schema;
        
        private EntityRef<ProtectionLevel> _ProtectionLevel1;

        public Message()
        {
            this._Schema = default(EntityRef<Schema>);
            this._ProtectionLevel1 = default(EntityRef<ProtectionLevel>);
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid id
        {
            get
            {
                return this._id;
            }
            set
            {
                if ((this._id != value))
                {
                    this.SendPropertyChanging();
                    this._id = value;
                    this.SendPropertyChanged("id");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_name", DbType="VarChar(256) NOT NULL", CanBeNull=false)]
        public string name
        {
            get
            {
                return this._name;
            }
            set
            {
                if ((this._name != value))
                {
                    this.SendPropertyChanging();
                    this._name = value;
                    this.SendPropertyChanged("name");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_version", DbType="VarChar(24) NOT NULL", CanBeNull=false)]
        public string version
        {
            get
            {
                return this._version;
            }
            set
            {
                if ((this._version != value))
                {
                    this.SendPropertyChanging();
                    this._version = value;
                    this.SendPropertyChanged("version");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_action", DbType="VarChar(256)")]
        public string action
        {
            get
            {
                return this._action;
            }
            set
            {
                if ((this._action != value))
                {
                    this.SendPropertyChanging();
                    this._action = value;
                    this.SendPropertyChanged("action");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_direction", DbType="Bit NOT NULL")]
        public bool direction
        {
            get
            {
                return this._direction;
            }
            set
            {
                if ((this._direction != value))
                {
                    this.SendPropertyChanging();
                    this._direction = value;
                    this.SendPropertyChanged("direction");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_protectionLevel", DbType="TinyInt NOT NULL")]
        public byte protectionLevel
        {
            get
            {
                return this._protectionLevel;
            }
            set
            {
                if ((this._protectionLevel != value))
                {
                    if (this._ProtectionLevel1.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._protectionLevel = value;
                    this.SendPropertyChanged("protectionLevel");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_schemaType", DbType="VarChar(256)")]
        public string schemaType
        {
            get
            {
                return this._schemaType;
            }
            set
            {
                if ((this._schemaType != value))
                {
                    this.SendPropertyChanging();
                    this._schemaType = value;
                    this.SendPropertyChanged("schemaType");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_schemaId", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> schemaId
        {
            get
            {
                return this._schemaId;
            }
            set
            {
                if ((this._schemaId != value))
                {
                    if (this._Schema.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._schemaId = value;
                    this.SendPropertyChanged("schemaId");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_isTyped", DbType="Bit NOT NULL")]
        public bool isTyped
        {
            get
            {
                return this._isTyped;
            }
            set
            {
                if ((this._isTyped != value))
                {
                    this.SendPropertyChanging();
                    this._isTyped = value;
                    this.SendPropertyChanged("isTyped");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_typeFullName", DbType="VarChar(256)")]
        public string typeFullName
        {
            get
            {
                return this._typeFullName;
            }
            set
            {
                if ((this._typeFullName != value))
                {
                    this.SendPropertyChanging();
                    this._typeFullName = value;
                    this.SendPropertyChanged("typeFullName");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_body", DbType="Xml", UpdateCheck=UpdateCheck.Never)]
        public System.Xml.Linq.XElement body
        {
            get
            {
                return this._body;
            }
            set
            {
                if ((this._body != value))
                {
                    this.SendPropertyChanging();
                    this._body = value;
                    this.SendPropertyChanged("body");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_headers", DbType="Xml", UpdateCheck=UpdateCheck.Never)]
        public System.Xml.Linq.XElement headers
        {
            get
            {
                return this._headers;
            }
            set
            {
                if ((this._headers != value))
                {
                    this.SendPropertyChanging();
                    this._headers = value;
                    this.SendPropertyChanged("headers");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_createdDT", DbType="DateTime NOT NULL")]
        public System.DateTime createdDT
        {
            get
            {
                return this._createdDT;
            }
            set
            {
                if ((this._createdDT != value))
                {
                    this.SendPropertyChanging();
                    this._createdDT = value;
                    this.SendPropertyChanged("createdDT");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_description", DbType="VarChar(512)")]
        public string description
        {
            get
            {
                return this._description;
            }
            set
            {
                if ((this._description != value))
                {
                    this.SendPropertyChanging();
                    this._description = value;
                    this.SendPropertyChanged("description");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_sourceUrl", DbType="VarChar(256)")]
        public string sourceUrl
        {
            get
            {
                return this._sourceUrl;
            }
            set
            {
                if ((this._sourceUrl != value))
                {
                    this.SendPropertyChanging();
                    this._sourceUrl = value;
                    this.SendPropertyChanged("sourceUrl");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Schema_Message", Storage="_Schema", ThisKey="schemaId", OtherKey="id", IsForeignKey=true)]
        public Schema Schema
        {
            get
            {
                return this._Schema.Entity;
            }
            set
            {
                Schema previousValue = this._Schema.Entity;
                if (((previousValue != value) 
                            || (this._Schema.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    this._Schema.Entity = value;
                    if ((value != null))
                    {
                        this._schemaId = value.id;
                    }
                    else
                    {
                        this._schemaId = default(Nullable<System.Guid>);
                    }
                    this.SendPropertyChanged("Schema");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="ProtectionLevel_Message", Storage="_ProtectionLevel1", ThisKey="protectionLevel", OtherKey="id", IsForeignKey=true)]
        public ProtectionLevel ProtectionLevel1
        {
            get
            {
                return this._ProtectionLevel1.Entity;
            }
            set
            {
                ProtectionLevel previousValue = this._ProtectionLevel1.Entity;
                if (((previousValue != value) 
                            || (this._ProtectionLevel1.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    this._ProtectionLevel1.Entity = value;
                    if ((value != null))
                    {
                        this._protectionLevel = value.id;
                    }
                    else
                    {
                        this._protectionLevel = ((byte)(0));
                    }
                    this.SendPropertyChanged("ProtectionLevel1");
                }
            }
        }
        
        public event PropertyChangingEventHandler PropertyChanging;
        
        public event PropertyChangedEventHandler PropertyChanged;
        
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Operations")]
    public class Operation : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        
        private System.Guid _id;
        
        private string _name;
        
        private string _version;
        
        private string _action;
        
        private string _replyAction;
        
        private bool _isOneWay;
        
        private bool _isInitiating;
        
        private bool _isTerminating;
        
        private byte _protectionLevel;
        
        private System.Nullable<System.Guid> _inputMessageId;
        
        private System.Nullable<System.Guid> _outputMessageId;
        
        private System.Nullable<System.Guid> _policyId;
        
        private System.DateTime _createdDT;
        
        private System.Nullable<System.DateTime> _updatedDT;
        
        private string _description;
        
        private string _sourceUrl;
        
        private EntityRef<ProtectionLevel> _ProtectionLevel1;

        public Operation()
        {
            this._ProtectionLevel1 = default(EntityRef<ProtectionLevel>);
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid id
        {
            get
            {
                return this._id;
            }
            set
            {
                if ((this._id != value))
                {
                    this.SendPropertyChanging();
                    this._id = value;
                    this.SendPropertyChanged("id");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_name", DbType="VarChar(256) NOT NULL", CanBeNull=false)]
        public string name
        {
            get
            {
                return this._name;
            }
            set
            {
                if ((this._name != value))
                {
                    this.SendPropertyChanging();
                    this._name = value;
                    this.SendPropertyChanged("name");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_version", DbType="VarChar(24) NOT NULL", CanBeNull=false)]
        public string version
        {
            get
            {
                return this._version;
            }
            set
            {
                if ((this._version != value))
                {
                    this.SendPropertyChanging();
                    this._version = value;
                    this.SendPropertyChanged("version");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_action", DbType="VarChar(256)")]
        public string action
        {
            get
            {
                return this._action;
            }
            set
            {
                if ((this._action != value))
                {
                    this.SendPropertyChanging();
                    this._action = value;
                    this.SendPropertyChanged("action");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_replyAction", DbType="VarChar(256)")]
        public string replyAction
        {
            get
            {
                return this._replyAction;
            }
            set
            {
                if ((this._replyAction != value))
                {
                    this.SendPropertyChanging();
                    this._replyAction = value;
                    this.SendPropertyChanged("replyAction");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_isOneWay", DbType="Bit NOT NULL")]
        public bool isOneWay
        {
            get
            {
                return this._isOneWay;
            }
            set
            {
                if ((this._isOneWay != value))
                {
                    this.SendPropertyChanging();
                    this._isOneWay = value;
                    this.SendPropertyChanged("isOneWay");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_isInitiating", DbType="Bit NOT NULL")]
        public bool isInitiating
        {
            get
            {
                return this._isInitiating;
            }
            set
            {
                if ((this._isInitiating != value))
                {
                    this.SendPropertyChanging();
                    this._isInitiating = value;
                    this.SendPropertyChanged("isInitiating");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_isTerminating", DbType="Bit NOT NULL")]
        public bool isTerminating
        {
            get
            {
                return this._isTerminating;
            }
            set
            {
                if ((this._isTerminating != value))
                {
                    this.SendPropertyChanging();
                    this._isTerminating = value;
                    this.SendPropertyChanged("isTerminating");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_protectionLevel", DbType="TinyInt NOT NULL")]
        public byte protectionLevel
        {
            get
            {
                return this._protectionLevel;
            }
            set
            {
                if ((this._protectionLevel != value))
                {
                    if (this._ProtectionLevel1.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._protectionLevel = value;
                    this.SendPropertyChanged("protectionLevel");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_inputMessageId", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> inputMessageId
        {
            get
            {
                return this._inputMessageId;
            }
            set
            {
                if ((this._inputMessageId != value))
                {
                    this.SendPropertyChanging();
                    this._inputMessageId = value;
                    this.SendPropertyChanged("inputMessageId");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_outputMessageId", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> outputMessageId
        {
            get
            {
                return this._outputMessageId;
            }
            set
            {
                if ((this._outputMessageId != value))
                {
                    this.SendPropertyChanging();
                    this._outputMessageId = value;
                    this.SendPropertyChanged("outputMessageId");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_policyId", DbType="UniqueIdentifier")]
        public System.Nullable<System.Guid> policyId
        {
            get
            {
                return this._policyId;
            }
            set
            {
                if ((this._policyId != value))
                {
                    this.SendPropertyChanging();
                    this._policyId = value;
                    this.SendPropertyChanged("policyId");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_createdDT", DbType="DateTime NOT NULL")]
        public System.DateTime createdDT
        {
            get
            {
                return this._createdDT;
            }
            set
            {
                if ((this._createdDT != value))
                {
                    this.SendPropertyChanging();
                    this._createdDT = value;
                    this.SendPropertyChanged("createdDT");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_updatedDT", DbType="DateTime")]
        public System.Nullable<System.DateTime> updatedDT
        {
            get
            {
                return this._updatedDT;
            }
            set
            {
                if ((this._updatedDT != value))
                {
                    this.SendPropertyChanging();
                    this._updatedDT = value;
                    this.SendPropertyChanged("updatedDT");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_description", DbType="VarChar(512)")]
        public string description
        {
            get
            {
                return this._description;
            }
            set
            {
                if ((this._description != value))
                {
                    this.SendPropertyChanging();
                    this._description = value;
                    this.SendPropertyChanged("description");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_sourceUrl", DbType="VarChar(256)")]
        public string sourceUrl
        {
            get
            {
                return this._sourceUrl;
            }
            set
            {
                if ((this._sourceUrl != value))
                {
                    this.SendPropertyChanging();
                    this._sourceUrl = value;
                    this.SendPropertyChanged("sourceUrl");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="ProtectionLevel_Operation", Storage="_ProtectionLevel1", ThisKey="protectionLevel", OtherKey="id", IsForeignKey=true)]
        public ProtectionLevel ProtectionLevel1
        {
            get
            {
                return this._ProtectionLevel1.Entity;
            }
            set
            {
                ProtectionLevel previousValue = this._ProtectionLevel1.Entity;
                if (((previousValue != value) 
                            || (this._ProtectionLevel1.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    this._ProtectionLevel1.Entity = value;
                    if ((value != null))
                    {
                        this._protectionLevel = value.id;
                    }
                    else
                    {
                        this._protectionLevel = ((byte)(0));
                    }
                    this.SendPropertyChanged("ProtectionLevel1");
                }
            }
        }
        
        public event PropertyChangingEventHandler PropertyChanging;
        
        public event PropertyChangedEventHandler PropertyChanged;
        
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.GroupOfOperations")]
    public class GroupOfOperation : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        
        private System.Guid _id;
        
        private System.Guid _contractId;
        
        private System.Guid _operationId;

        public GroupOfOperation()
        {
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        public System.Guid id
        {
            get
            {
                return this._id;
            }
            set
            {
                if ((this._id != value))
                {
                    this.SendPropertyChanging();
                    this._id = value;
                    this.SendPropertyChanged("id");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_contractId", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid contractId
        {
            get
            {
                return this._contractId;
            }
            set
            {
                if ((this._contractId != value))
                {
                    this.SendPropertyChanging();
                    this._contractId = value;
                    this.SendPropertyChanged("contractId");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_operationId", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid operationId
        {
            get
            {
                return this._operationId;
            }
            set
            {
                if ((this._operationId != value))
                {
                    this.SendPropertyChanging();
                    this._operationId = value;
                    this.SendPropertyChanged("operationId");
                }
            }
        }
        
        public event PropertyChangingEventHandler PropertyChanging;
        
        public event PropertyChangedEventHandler PropertyChanged;
        
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ProtectionLevels")]
    public class ProtectionLevel : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        
        private byte _id;
        
        private string _name;
        
        private EntitySet<Contract> _Contracts;

        public ProtectionLevel()
        {
            this._Contracts = new EntitySet<Contract>(new Action<Contract>(this.attach_Contracts), new Action<Contract>(this.detach_Contracts));
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", DbType="TinyInt NOT NULL", IsPrimaryKey=true)]
        public byte id
        {
            get
            {
                return this._id;
            }
            set
            {
                if ((this._id != value))
                {
                    this.SendPropertyChanging();
                    this._id = value;
                    this.SendPropertyChanged("id");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_name", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
        public string name
        {
            get
            {
                return this._name;
            }
            set
            {
                if ((this._name != value))
                {
                    this.SendPropertyChanging();
                    this._name = value;
                    this.SendPropertyChanged("name");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="ProtectionLevel_Contract", Storage="_Contracts", ThisKey="id", OtherKey="protectionLevel")]
        public EntitySet<Contract> Contracts
        {
            get
            {
                return this._Contracts;
            }
            set
            {
                this._Contracts.Assign(value);
            }
        }
        
        public event PropertyChangingEventHandler PropertyChanging;
        
        public event PropertyChangedEventHandler PropertyChanged;
        
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        private void attach_Contracts(Contract entity)
        {
            this.SendPropertyChanging();
            entity.ProtectionLevel1 = this;
        }
        
        private void detach_Contracts(Contract entity)
        {
            this.SendPropertyChanging();
            entity.ProtectionLevel1 = null;
        }
    }
    
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.SessionModes")]
    public class SessionMode : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        
        private byte _id;
        
        private string _name;
        
        private EntitySet<Contract> _Contracts;

        public SessionMode()
        {
            this._Contracts = new EntitySet<Contract>(new Action<Contract>(this.attach_Contracts), new Action<Contract>(this.detach_Contracts));
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", DbType="TinyInt NOT NULL", IsPrimaryKey=true)]
        public byte id
        {
            get
            {
                return this._id;
            }
            set
            {
                if ((this._id != value))
                {
                    this.SendPropertyChanging();
                    this._id = value;
                    this.SendPropertyChanged("id");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_name", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
        public string name
        {
            get
            {
                return this._name;
            }
            set
            {
                if ((this._name != value))
                {
                    this.SendPropertyChanging();
                    this._name = value;
                    this.SendPropertyChanged("name");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="SessionMode_Contract", Storage="_Contracts", ThisKey="id", OtherKey="sessionMode")]
        public EntitySet<Contract> Contracts
        {
            get
            {
                return this._Contracts;
            }
            set
            {
                this._Contracts.Assign(value);
            }
        }
        
        public event PropertyChangingEventHandler PropertyChanging;
        
        public event PropertyChangedEventHandler PropertyChanged;
        
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        private void attach_Contracts(Contract entity)
        {
            this.SendPropertyChanging();
            entity.SessionMode1 = this;
        }
        
        private void detach_Contracts(Contract entity)
        {
            this.SendPropertyChanging();
            entity.SessionMode1 = null;
        }
    }
}
#pragma warning restore 1591
