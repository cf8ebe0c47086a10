/*
 * Maps the LocalRepository SQL Server database for LINQ to SQL. RepositoryDataContext opens it and
 * exposes the dbo.Wsdl table through Wsdls, and each Wsdl object is one row whose columns come
 * from the Column attributes on its properties. Every Wsdl setter raises PropertyChanging before
 * and PropertyChanged after a real change, which is how a DataContext learns which loaded rows to
 * update on SubmitChanges.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.ComponentModel;
using System.Xml.Linq;
using System.Linq.Expressions;

namespace LocalRepositoryService
{
	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="LocalRepository")]
	public class RepositoryDataContext : System.Data.Linq.DataContext
	{
		/// <summary>
		/// Built once and shared by every context created through a constructor that takes no
		/// mapping source, so all of them use the same attribute-based mapping.
		/// </summary>
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();

		/// <summary>
		/// Uses the LocalRepositoryConnectionString2 setting, not LocalRepositoryConnectionString
		/// or LocalRepositoryConnectionString1, so a context made this way, as ServiceMex makes it,
		/// reaches whatever server that setting names.
		/// </summary>
		public RepositoryDataContext()
			: base(global::LocalRepositoryService.Properties.Settings.Default.LocalRepositoryConnectionString2, mappingSource)
		{
		}

		public RepositoryDataContext(string connection) : 
				base(connection, mappingSource)
		{
		}

		public RepositoryDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
		}

		public RepositoryDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}

		public RepositoryDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}

		/// <summary>
		/// A query on this table, such as a FirstOrDefault by name, runs as SQL against dbo.Wsdl
		/// when it is executed, not when the property is read.
		/// </summary>
		public System.Data.Linq.Table<Wsdl> Wsdls
		{
			get
			{
				return this.GetTable<Wsdl>();
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Wsdl")]
	public class Wsdl : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name goes to every PropertyChanging event, so
		/// listeners learn that the row is about to change but not which column.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _id;
		
		private string _name;
		
		private string _topic;
		
		private string _version;
		
		private System.DateTime _createdDT;
		
		private System.Xml.Linq.XElement _metadata;
		
		private string _description;
		
		private System.Nullable<System.Guid> _contractId;
		
		private string _tag;
		
    		public Wsdl()
		{
		}
		
		/// <summary>
		/// The primary key; LINQ to SQL uses it to match rows to objects it has already loaded and
		/// to target updates and deletes.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid id
		{
			get
			{
				return this._id;
			}
			set
			{
				// Setting the same value raises no events. PropertyChanging fires before the field
				// is written so a tracking DataContext can keep the old values; PropertyChanged
				// then names the column.
				if ((this._id != value))
				{
					this.SendPropertyChanging();
					this._id = value;
					this.SendPropertyChanged("id");
				}
			}
		}
		
		/// <summary>
		/// Required and up to 256 characters; ServiceMex finds rows by exact match on this column.
		/// </summary>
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
		
		/// <summary>
		/// Not nullable: left unset it stays DateTime.MinValue, which is below the smallest value
		/// SQL Server's DateTime type holds, so it needs a real value before insert.
		/// </summary>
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
		
		/// <summary>
		/// UpdateCheck.Never keeps this XML column out of the concurrency check sent with an
		/// update, so the stored XML is not compared.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_metadata", DbType="Xml NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public System.Xml.Linq.XElement metadata
		{
			get
			{
				return this._metadata;
			}
			set
			{
				// XElement is compared by reference here, so assigning a different object with the
				// same content still counts as a change and raises both events.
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
		
		/// <summary>
		/// Nullable, so an unset value is stored as NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_contractId", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> contractId
		{
			get
			{
				return this._contractId;
			}
			set
			{
				// Two nulls compare equal, so setting null on a field that is already null raises
				// nothing.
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
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// With no subscriber nothing is raised; being virtual, a subclass can change how the
		/// notice is sent.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike the changing event, a new args object carrying the property's name is made for
		/// each change.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
#pragma warning restore 1591
