#pragma warning disable 1591

namespace Jalvevo.Data.Repository
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Process")]
	public class Process : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private int _Id;
		
		private string _Name;
		
		private string _chapter;
		
		private int _KnowledgeAreaId;
		
		private int _ProcessGroupId;
		
		private string _Hierarchy;
		
		private string _Definition;

		private EntitySet<ProcessAsset> _ProcessAssets;

		private EntityRef<KnowledgeArea> _KnowledgeArea;

		private EntityRef<ProcessGroup> _ProcessGroup;

		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		#region Constructors
		public Process()
		{
			this._ProcessAssets = new EntitySet<ProcessAsset>(new Action<ProcessAsset>(this.attach_ProcessAssets), new Action<ProcessAsset>(this.detach_ProcessAssets));
			this._KnowledgeArea = default(EntityRef<KnowledgeArea>);
			this._ProcessGroup = default(EntityRef<ProcessGroup>);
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_chapter", DbType="NVarChar(10) NOT NULL", CanBeNull=false)]
		public string chapter
		{
			get
			{
				return this._chapter;
			}
			set
			{
				if ((this._chapter != value))
				{
					this.SendPropertyChanging();
					this._chapter = value;
					this.SendPropertyChanged("chapter");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_KnowledgeAreaId", DbType="Int NOT NULL")]
		public int KnowledgeAreaId
		{
			get
			{
				return this._KnowledgeAreaId;
			}
			set
			{
				if ((this._KnowledgeAreaId != value))
				{
					if (this._KnowledgeArea.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._KnowledgeAreaId = value;
					this.SendPropertyChanged("KnowledgeAreaId");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProcessGroupId", DbType="Int NOT NULL")]
		public int ProcessGroupId
		{
			get
			{
				return this._ProcessGroupId;
			}
			set
			{
				if ((this._ProcessGroupId != value))
				{
					if (this._ProcessGroup.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ProcessGroupId = value;
					this.SendPropertyChanged("ProcessGroupId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Hierarchy", DbType="NVarChar(50)")]
		public string Hierarchy
		{
			get
			{
				return this._Hierarchy;
			}
			set
			{
				if ((this._Hierarchy != value))
				{
					this.SendPropertyChanging();
					this._Hierarchy = value;
					this.SendPropertyChanged("Hierarchy");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Definition", DbType="NVarChar(510)")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Process_ProcessAsset", Storage="_ProcessAssets", ThisKey="Id", OtherKey="ProcessId")]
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

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="KnowledgeArea_Process", Storage="_KnowledgeArea", ThisKey="KnowledgeAreaId", OtherKey="Id", IsForeignKey=true)]
		public KnowledgeArea KnowledgeArea
		{
			get
			{
				return this._KnowledgeArea.Entity;
			}
			set
			{
				KnowledgeArea previousValue = this._KnowledgeArea.Entity;
				if (((previousValue != value) 
							|| (this._KnowledgeArea.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._KnowledgeArea.Entity = null;
						previousValue.Processes.Remove(this);
					}
					this._KnowledgeArea.Entity = value;
					if ((value != null))
					{
						value.Processes.Add(this);
						this._KnowledgeAreaId = value.Id;
					}
					else
					{
						this._KnowledgeAreaId = default(int);
					}
					this.SendPropertyChanged("KnowledgeArea");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ProcessGroup_Process", Storage="_ProcessGroup", ThisKey="ProcessGroupId", OtherKey="Id", IsForeignKey=true)]
		public ProcessGroup ProcessGroup
		{
			get
			{
				return this._ProcessGroup.Entity;
			}
			set
			{
				ProcessGroup previousValue = this._ProcessGroup.Entity;
				if (((previousValue != value) 
							|| (this._ProcessGroup.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._ProcessGroup.Entity = null;
						previousValue.Processes.Remove(this);
					}
					this._ProcessGroup.Entity = value;
					if ((value != null))
					{
						value.Processes.Add(this);
						this._ProcessGroupId = value.Id;
					}
					else
					{
						this._ProcessGroupId = default(int);
					}
					this.SendPropertyChanged("ProcessGroup");
				}
			}
		}

		private void attach_ProcessAssets(ProcessAsset entity)
		{
			this.SendPropertyChanging();
			entity.Process = this;
		}
		
		private void detach_ProcessAssets(ProcessAsset entity)
		{
			this.SendPropertyChanging();
			entity.Process = null;
		}
	}
}
namespace Jalvevo.Data.Repository
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ProcessAsset")]
	public class ProcessAsset : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private int _Id;
		
		private int _ProcessId;
		
		private int _AssetId;
		
		private int _AssetTypeId;
		
		private EntityRef<AssetType> _AssetType;
		
		private EntityRef<Asset> _Asset;
		
		private EntityRef<Process> _Process;

		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		#region Constructors
		public ProcessAsset()
		{
			this._AssetType = default(EntityRef<AssetType>);
			this._Asset = default(EntityRef<Asset>);
			this._Process = default(EntityRef<Process>);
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProcessId", DbType="Int NOT NULL")]
		public int ProcessId
		{
			get
			{
				return this._ProcessId;
			}
			set
			{
				if ((this._ProcessId != value))
				{
					if (this._Process.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ProcessId = value;
					this.SendPropertyChanged("ProcessId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AssetId", DbType="Int NOT NULL")]
		public int AssetId
		{
			get
			{
				return this._AssetId;
			}
			set
			{
				if ((this._AssetId != value))
				{
					if (this._Asset.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._AssetId = value;
					this.SendPropertyChanged("AssetId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AssetTypeId", DbType="Int NOT NULL")]
		public int AssetTypeId
		{
			get
			{
				return this._AssetTypeId;
			}
			set
			{
				if ((this._AssetTypeId != value))
				{
					if (this._AssetType.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._AssetTypeId = value;
					this.SendPropertyChanged("AssetTypeId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="AssetType_ProcessAsset", Storage="_AssetType", ThisKey="AssetTypeId", OtherKey="Id", IsForeignKey=true)]
		public AssetType AssetType
		{
			get
			{
				return this._AssetType.Entity;
			}
			set
			{
				AssetType previousValue = this._AssetType.Entity;
				if (((previousValue != value) 
							|| (this._AssetType.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._AssetType.Entity = null;
						previousValue.ProcessAssets.Remove(this);
					}
					this._AssetType.Entity = value;
					if ((value != null))
					{
						value.ProcessAssets.Add(this);
						this._AssetTypeId = value.Id;
					}
					else
					{
						this._AssetTypeId = default(int);
					}
					this.SendPropertyChanged("AssetType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Asset_ProcessAsset", Storage="_Asset", ThisKey="AssetId", OtherKey="Id", IsForeignKey=true, DeleteOnNull=true, DeleteRule="CASCADE")]
		public Asset Asset
		{
			get
			{
				return this._Asset.Entity;
			}
			set
			{
				Asset previousValue = this._Asset.Entity;
				if (((previousValue != value) 
							|| (this._Asset.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Asset.Entity = null;
						previousValue.ProcessAssets.Remove(this);
					}
					this._Asset.Entity = value;
					if ((value != null))
					{
						value.ProcessAssets.Add(this);
						this._AssetId = value.Id;
					}
					else
					{
						this._AssetId = default(int);
					}
					this.SendPropertyChanged("Asset");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Process_ProcessAsset", Storage="_Process", ThisKey="ProcessId", OtherKey="Id", IsForeignKey=true, DeleteOnNull=true, DeleteRule="CASCADE")]
		public Process Process
		{
			get
			{
				return this._Process.Entity;
			}
			set
			{
				Process previousValue = this._Process.Entity;
				if (((previousValue != value) 
							|| (this._Process.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Process.Entity = null;
						previousValue.ProcessAssets.Remove(this);
					}
					this._Process.Entity = value;
					if ((value != null))
					{
						value.ProcessAssets.Add(this);
						this._ProcessId = value.Id;
					}
					else
					{
						this._ProcessId = default(int);
					}
					this.SendPropertyChanged("Process");
				}
			}
		}
	}
}
namespace Jalvevo.Data.Repository
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ProcessGroup")]
	public class ProcessGroup : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private int _Id;
		
		private string _Name;
		
		private string _Description;

		private EntitySet<Process> _Processes;

		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		#region Constructors
		public ProcessGroup()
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

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ProcessGroup_Process", Storage="_Processes", ThisKey="Id", OtherKey="ProcessGroupId")]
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
			entity.ProcessGroup = this;
		}
		
		private void detach_Processes(Process entity)
		{
			this.SendPropertyChanging();
			entity.ProcessGroup = null;
		}
	}
}
#pragma warning restore 1591
