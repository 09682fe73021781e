#pragma warning disable 1591

namespace Jalvevo.Data.Repository
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Data.Common;
	using System.Configuration;
	using System.ComponentModel;
	using System;

	public partial class DataContext : System.Data.Linq.DataContext
	{
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();

		#region Constructors
		public DataContext() : 
				base(CreateConnection(global::Jalvevo.Data.Properties.Settings.Default.JALVEVO_ProjectManagementConnectionString), mappingSource)
		{
		}

		public DataContext(IDbConnection connection) : 
				base(connection, mappingSource)
		{
		}
		#endregion

		/// <summary>
		/// The connection comes from the provider named beside the connection string in the config,
		/// System.Data.SqlClient when none is named.
		/// </summary>
		private static IDbConnection CreateConnection(string connectionString)
		{
			ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings["Jalvevo.Data.Properties.Settings.JALVEVO_ProjectManagementConnectionString"];
			string providerName = (settings == null || String.IsNullOrEmpty(settings.ProviderName)) ? "System.Data.SqlClient" : settings.ProviderName;
			DbConnection connection = DbProviderFactories.GetFactory(providerName).CreateConnection();
			connection.ConnectionString = connectionString;
			return connection;
		}

		public Table<Process> Processes
		{
			get { return this.GetTable<Process>(); }
		}

		public Table<ProcessAsset> ProcessAssets
		{
			get { return this.GetTable<ProcessAsset>(); }
		}

		public Table<ProcessGroup> ProcessGroups
		{
			get { return this.GetTable<ProcessGroup>(); }
		}

		public Table<KnowledgeArea> KnowledgeAreas
		{
			get { return this.GetTable<KnowledgeArea>(); }
		}

		public Table<Asset> Assets
		{
			get { return this.GetTable<Asset>(); }
		}

		public Table<AssetType> AssetTypes
		{
			get { return this.GetTable<AssetType>(); }
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.KnowledgeArea")]
	public class KnowledgeArea : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private int _Id;

		private string _Name;

		private string _Definition;

		private EntitySet<Process> _Processes;

		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		#region Constructors
		public KnowledgeArea()
		{
			this._Processes = new EntitySet<Process>(new Action<Process>(this.attach_Processes), new Action<Process>(this.detach_Processes));
		}
		#endregion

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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				if ((this._Id != value))
				{
					this.SendPropertyChanging();
					this._Id = value;
					this.SendPropertyChanged("Id");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				if ((this._Name != value))
				{
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Definition", DbType="NVarChar(510) NOT NULL", CanBeNull=false)]
		public string Definition
		{
			get
			{
				return this._Definition;
			}
			set
			{
				if ((this._Definition != value))
				{
					this.SendPropertyChanging();
					this._Definition = value;
					this.SendPropertyChanged("Definition");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="KnowledgeArea_Process", Storage="_Processes", ThisKey="Id", OtherKey="KnowledgeAreaId")]
		public EntitySet<Process> Processes
		{
			get
			{
				return this._Processes;
			}
			set
			{
				this._Processes.Assign(value);
			}
		}

		private void attach_Processes(Process entity)
		{
			this.SendPropertyChanging();
			entity.KnowledgeArea = this;
		}

		private void detach_Processes(Process entity)
		{
			this.SendPropertyChanging();
			entity.KnowledgeArea = null;
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Asset")]
	public class Asset : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private int _Id;

		private string _Name;

		private string _Description;

		private EntitySet<ProcessAsset> _ProcessAssets;

		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		#region Constructors
		public Asset()
		{
			this._ProcessAssets = new EntitySet<ProcessAsset>(new Action<ProcessAsset>(this.attach_ProcessAssets), new Action<ProcessAsset>(this.detach_ProcessAssets));
		}
		#endregion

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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				if ((this._Id != value))
				{
					this.SendPropertyChanging();
					this._Id = value;
					this.SendPropertyChanged("Id");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				if ((this._Name != value))
				{
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Description", DbType="NVarChar(510) NOT NULL", CanBeNull=false)]
		public string Description
		{
			get
			{
				return this._Description;
			}
			set
			{
				if ((this._Description != value))
				{
					this.SendPropertyChanging();
					this._Description = value;
					this.SendPropertyChanged("Description");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Asset_ProcessAsset", Storage="_ProcessAssets", ThisKey="Id", OtherKey="AssetId")]
		public EntitySet<ProcessAsset> ProcessAssets
		{
			get
			{
				return this._ProcessAssets;
			}
			set
			{
				this._ProcessAssets.Assign(value);
			}
		}

		private void attach_ProcessAssets(ProcessAsset entity)
		{
			this.SendPropertyChanging();
			entity.Asset = this;
		}

		private void detach_ProcessAssets(ProcessAsset entity)
		{
			this.SendPropertyChanging();
			entity.Asset = null;
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.AssetType")]
	public class AssetType : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private int _Id;

		private string _Name;

		private int _OrderBy;

		private EntitySet<ProcessAsset> _ProcessAssets;

		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		#region Constructors
		public AssetType()
		{
			this._ProcessAssets = new EntitySet<ProcessAsset>(new Action<ProcessAsset>(this.attach_ProcessAssets), new Action<ProcessAsset>(this.detach_ProcessAssets));
		}
		#endregion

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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				if ((this._Id != value))
				{
					this.SendPropertyChanging();
					this._Id = value;
					this.SendPropertyChanged("Id");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				if ((this._Name != value))
				{
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OrderBy", DbType="Int NOT NULL")]
		public int OrderBy
		{
			get
			{
				return this._OrderBy;
			}
			set
			{
				if ((this._OrderBy != value))
				{
					this.SendPropertyChanging();
					this._OrderBy = value;
					this.SendPropertyChanged("OrderBy");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="AssetType_ProcessAsset", Storage="_ProcessAssets", ThisKey="Id", OtherKey="AssetTypeId")]
		public EntitySet<ProcessAsset> ProcessAssets
		{
			get
			{
				return this._ProcessAssets;
			}
			set
			{
				this._ProcessAssets.Assign(value);
			}
		}

		private void attach_ProcessAssets(ProcessAsset entity)
		{
			this.SendPropertyChanging();
			entity.AssetType = this;
		}

		private void detach_ProcessAssets(ProcessAsset entity)
		{
			this.SendPropertyChanging();
			entity.AssetType = null;
		}
	}
}
#pragma warning restore 1591
