#pragma warning disable 1591

namespace Jalvevo.Data
{
	/// <summary>
	/// Holds one knowledge area. Id has no attributes, so nothing here marks it as a key or demands
	/// a non-zero value, and a new instance starts at 0.
	/// </summary>
	public class KnowledgeArea : IRuleEntity
	{
		private int _Id;
		private string _Name;
		private string _Definition;
		private LazyList<Process> _Processes;

		#region Columns

		[System.ComponentModel.DisplayName(@"Id")]
		public int Id
		{
			get { return _Id; }
			set { _Id = value; }
		}

		/// <summary>
		/// Required rejects null, empty or whitespace-only text, and StringLength caps the value at
		/// 50 characters, so 50 passes and 51 fails. Both take effect only where DataAnnotations
		/// validation is run.
		/// </summary>
		[System.ComponentModel.DisplayName(@"Name")]
		[System.ComponentModel.DataAnnotations.DataTypeAttribute(System.ComponentModel.DataAnnotations.DataType.Text)]
		[System.ComponentModel.DataAnnotations.StringLength(50, ErrorMessage="Maximum length is 50 characters")]
		[System.ComponentModel.DataAnnotations.Required(ErrorMessage="Name is required")]
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}

		/// <summary>
		/// Definition allows up to 510 characters. The MultilineText data type only hints how
		/// editors render the value and does not limit its content.
		/// </summary>
		[System.ComponentModel.DataAnnotations.StringLength(510, ErrorMessage="Maximum length is 510 characters")]
		[System.ComponentModel.DataAnnotations.Required(ErrorMessage="Definition is required")]
		[System.ComponentModel.DataAnnotations.DataTypeAttribute(System.ComponentModel.DataAnnotations.DataType.MultilineText)]
		[System.ComponentModel.DisplayName(@"Definition")]
		public string Definition
		{
			get { return _Definition; }
			set { _Definition = value; }
		}
		#endregion

		
		#region Validation

		/// <summary>
		/// Builds a new list on each call, so callers may add to or change it without affecting
		/// later calls.
		/// </summary>
		public System.Collections.Generic.List<RuleViolation> GetRuleViolations() 
		{
		    // No rule is added as written, so the list is always empty and OnValidate returns
		    // without throwing. Each rule added here makes OnValidate throw with that rule in the
		    // list.
		    var rules = new System.Collections.Generic.List<RuleViolation>();


		    return rules;
		}

		/// <summary>
		/// Throws one RuleViolationException carrying every violation at once, and only when
		/// GetRuleViolations returns a non-empty list. The DataAnnotations attributes on the
		/// columns are not checked here.
		/// </summary>
		public void OnValidate() 
		{
			System.Collections.Generic.List<RuleViolation> rules = GetRuleViolations(); 

			if (rules.Count > 0) 
			{
				throw new RuleViolationException(@"Business Rule Violations", rules);
			}
		}
		#endregion
	    
		#region Associations

		/// <summary>
		/// Stays null until a caller assigns it, since the field has no initializer.
		/// </summary>
		public LazyList<Process> Processes
		{
			get { return _Processes; }
			set { _Processes = value; }
		}
		#endregion
	}

	/// <summary>
	/// Holds one process group. It has the same shape as KnowledgeArea, except that its long text
	/// column is Description and its process list property is named Process.
	/// </summary>
	public class ProcessGroup : IRuleEntity
	{
		private int _Id;
		private string _Name;
		private string _Description;
		private LazyList<Process> _Process;

		#region Columns

		[System.ComponentModel.DisplayName(@"Id")]
		public int Id
		{
			get { return _Id; }
			set { _Id = value; }
		}

		[System.ComponentModel.DataAnnotations.Required(ErrorMessage="Name is required")]
		[System.ComponentModel.DataAnnotations.DataTypeAttribute(System.ComponentModel.DataAnnotations.DataType.Text)]
		[System.ComponentModel.DataAnnotations.StringLength(50, ErrorMessage="Maximum length is 50 characters")]
		[System.ComponentModel.DisplayName(@"Name")]
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}

		/// <summary>
		/// Description has the same 510-character limit as KnowledgeArea.Definition but is typed as
		/// single-line Text, so editors that follow the hint show a one-line field.
		/// </summary>
		[System.ComponentModel.DataAnnotations.DataTypeAttribute(System.ComponentModel.DataAnnotations.DataType.Text)]
		[System.ComponentModel.DataAnnotations.StringLength(510, ErrorMessage="Maximum length is 510 characters")]
		[System.ComponentModel.DataAnnotations.Required(ErrorMessage="Description is required")]
		[System.ComponentModel.DisplayName(@"Description")]
		public string Description
		{
			get { return _Description; }
			set { _Description = value; }
		}
		#endregion

		
		#region Validation

		public System.Collections.Generic.List<RuleViolation> GetRuleViolations() 
		{
		    // Returns the same empty list as the other entities. Business rules for a process
		    // group belong here, not in OnValidate.
		    var rules = new System.Collections.Generic.List<RuleViolation>();


		    return rules;
		}

		public void OnValidate() 
		{
			// Validation rules for ProcessGroup are the same as for KnowledgeArea; keep the two
			// classes in step when adding rules.
			System.Collections.Generic.List<RuleViolation> rules = GetRuleViolations(); 

			if (rules.Count > 0) 
			{
				throw new RuleViolationException(@"Business Rule Violations", rules);
			}
		}
		#endregion
	    
		#region Associations

		/// <summary>
		/// Same as KnowledgeArea.Processes: null until assigned, and the setter replaces the whole
		/// list.
		/// </summary>
		public LazyList<Process> Process
		{
			get { return _Process; }
			set { _Process = value; }
		}
		#endregion
	}

	/// <summary>
	/// Holds one process, which links to one knowledge area and one process group and has a list of
	/// process assets. Each link is stored twice, as an int Id and as an object reference. The
	/// setters never copy one into the other, so the two can disagree unless the caller sets both.
	/// </summary>
	public class Process : IRuleEntity
	{
		private int _Id;
		private string _Name;
		private string _Chapter;
		private int _KnowledgeAreaId;
		private int _ProcessGroupId;
		private string _Hierarchy;
		private string _Definition;
		private KnowledgeArea _KnowledgeArea;
		private ProcessGroup _ProcessGroup;
		private LazyList<ProcessAsset> _ProcessAssets;

		#region Columns

		[System.ComponentModel.DisplayName(@"Id")]
		public int Id
		{
			get { return _Id; }
			set { _Id = value; }
		}

		[System.ComponentModel.DisplayName(@"Name")]
		[System.ComponentModel.DataAnnotations.DataTypeAttribute(System.ComponentModel.DataAnnotations.DataType.Text)]
		[System.ComponentModel.DataAnnotations.StringLength(50, ErrorMessage="Maximum length is 50 characters")]
		[System.ComponentModel.DataAnnotations.Required(ErrorMessage="Name is required")]
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}

		/// <summary>
		/// Chapter is required and capped at 10 characters, the shortest limit in these classes, so
		/// an 11-character value fails length validation.
		/// </summary>
		[System.ComponentModel.DisplayName(@"Chapter")]
		[System.ComponentModel.DataAnnotations.DataTypeAttribute(System.ComponentModel.DataAnnotations.DataType.Text)]
		[System.ComponentModel.DataAnnotations.StringLength(10, ErrorMessage="Maximum length is 10 characters")]
		[System.ComponentModel.DataAnnotations.Required(ErrorMessage="Chapter is required")]
		public string Chapter
		{
			get { return _Chapter; }
			set { _Chapter = value; }
		}

		/// <summary>
		/// The display label names the entity that the foreign-key column points to. An int
		/// defaults to 0, so a process whose area was never set carries KnowledgeAreaId 0.
		/// </summary>
		[System.ComponentModel.DisplayName(@"Knowledge Area")]
		public int KnowledgeAreaId
		{
			get { return _KnowledgeAreaId; }
			set { _KnowledgeAreaId = value; }
		}

		[System.ComponentModel.DisplayName(@"Process Group")]
		public int ProcessGroupId
		{
			get { return _ProcessGroupId; }
			set { _ProcessGroupId = value; }
		}

		/// <summary>
		/// Hierarchy and Definition have no Required attribute, so null or empty values pass. Only
		/// their lengths are limited, to 50 and 510 characters.
		/// </summary>
		[System.ComponentModel.DisplayName(@"Hierarchy")]
		[System.ComponentModel.DataAnnotations.DataTypeAttribute(System.ComponentModel.DataAnnotations.DataType.Text)]
		[System.ComponentModel.DataAnnotations.StringLength(50, ErrorMessage="Maximum length is 50 characters")]
		public string Hierarchy
		{
			get { return _Hierarchy; }
			set { _Hierarchy = value; }
		}

		[System.ComponentModel.DisplayName(@"Definition")]
		[System.ComponentModel.DataAnnotations.DataTypeAttribute(System.ComponentModel.DataAnnotations.DataType.MultilineText)]
		[System.ComponentModel.DataAnnotations.StringLength(510, ErrorMessage="Maximum length is 510 characters")]
		public string Definition
		{
			get { return _Definition; }
			set { _Definition = value; }
		}
		#endregion

		
		#region Validation

		public System.Collections.Generic.List<RuleViolation> GetRuleViolations() 
		{
		    var rules = new System.Collections.Generic.List<RuleViolation>();


		    return rules;
		}

		public void OnValidate() 
		{
			// Throws only when GetRuleViolations returns at least one entry, and the exception
			// carries the whole list rather than the first violation.
			System.Collections.Generic.List<RuleViolation> rules = GetRuleViolations(); 

			if (rules.Count > 0) 
			{
				throw new RuleViolationException(@"Business Rule Violations", rules);
			}
		}
		#endregion
	    
		#region Associations

		/// <summary>
		/// Stays null until assigned. Reading it loads nothing from KnowledgeAreaId.
		/// </summary>
		public KnowledgeArea KnowledgeArea
		{
			get { return _KnowledgeArea; }
			set { _KnowledgeArea = value; }
		}

		public ProcessGroup ProcessGroup
		{
			get { return _ProcessGroup; }
			set { _ProcessGroup = value; }
		}

		/// <summary>
		/// Stays null until assigned, like the LazyList properties on KnowledgeArea and
		/// ProcessGroup. The setter replaces the whole list reference.
		/// </summary>
		public LazyList<ProcessAsset> ProcessAssets
		{
			get { return _ProcessAssets; }
			set { _ProcessAssets = value; }
		}
		#endregion
	}

	/// <summary>
	/// Links a process to an asset and an asset type through three int Ids that have no validation
	/// attributes, so 0 or any other int is accepted. It has object references for Asset and
	/// AssetType but none for the process, so ProcessId is the only way back to the owning process.
	/// </summary>
	public class ProcessAsset : IRuleEntity
	{
		private int _Id;
		private int _ProcessId;
		private int _AssetId;
		private int _AssetTypeId;
		private Asset _Asset;
		private AssetType _AssetType;

		#region Columns

		[System.ComponentModel.DisplayName(@"Id")]
		public int Id
		{
			get { return _Id; }
			set { _Id = value; }
		}

		[System.ComponentModel.DisplayName(@"Process")]
		public int ProcessId
		{
			get { return _ProcessId; }
			set { _ProcessId = value; }
		}

		[System.ComponentModel.DisplayName(@"Asset")]
		public int AssetId
		{
			get { return _AssetId; }
			set { _AssetId = value; }
		}

		[System.ComponentModel.DisplayName(@"Asset Type")]
		public int AssetTypeId
		{
			get { return _AssetTypeId; }
			set { _AssetTypeId = value; }
		}
		#endregion

		
		#region Validation

		/// <summary>
		/// The list is empty as written, so a ProcessAsset never fails OnValidate, whatever its Ids
		/// hold.
		/// </summary>
		public System.Collections.Generic.List<RuleViolation> GetRuleViolations() 
		{
		    var rules = new System.Collections.Generic.List<RuleViolation>();


		    return rules;
		}

		public void OnValidate() 
		{
			System.Collections.Generic.List<RuleViolation> rules = GetRuleViolations(); 

			if (rules.Count > 0) 
			{
				throw new RuleViolationException(@"Business Rule Violations", rules);
			}
		}
		#endregion
	    
		#region Associations

		/// <summary>
		/// Set separately from AssetId, so assigning an Asset leaves AssetId unchanged, and the
		/// same holds for AssetType and AssetTypeId.
		/// </summary>
		public Asset Asset
		{
			get { return _Asset; }
			set { _Asset = value; }
		}

		public AssetType AssetType
		{
			get { return _AssetType; }
			set { _AssetType = value; }
		}
		#endregion
	}

	/// <summary>
	/// Holds one asset type. It has no association properties, so the link from ProcessAsset runs
	/// in one direction only.
	/// </summary>
	public class AssetType : IRuleEntity
	{
		private int _Id;
		private string _Name;
		private int _OrderBy;

		#region Columns

		[System.ComponentModel.DisplayName(@"Id")]
		public int Id
		{
			get { return _Id; }
			set { _Id = value; }
		}

		[System.ComponentModel.DisplayName(@"Name")]
		[System.ComponentModel.DataAnnotations.DataTypeAttribute(System.ComponentModel.DataAnnotations.DataType.Text)]
		[System.ComponentModel.DataAnnotations.StringLength(50, ErrorMessage="Maximum length is 50 characters")]
		[System.ComponentModel.DataAnnotations.Required(ErrorMessage="Name is required")]
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}

		/// <summary>
		/// OrderBy is a plain int with no range or uniqueness attribute, so negative and duplicate
		/// values are accepted, and it is 0 until set.
		/// </summary>
		[System.ComponentModel.DisplayName(@"Order By")]
		public int OrderBy
		{
			get { return _OrderBy; }
			set { _OrderBy = value; }
		}
		#endregion

		
		#region Validation

		public System.Collections.Generic.List<RuleViolation> GetRuleViolations() 
		{
		    var rules = new System.Collections.Generic.List<RuleViolation>();


		    return rules;
		}

		public void OnValidate() 
		{
			// Follows the same pattern as the other entities: it throws one exception with every
			// violation, or nothing.
			System.Collections.Generic.List<RuleViolation> rules = GetRuleViolations(); 

			if (rules.Count > 0) 
			{
				throw new RuleViolationException(@"Business Rule Violations", rules);
			}
		}
		#endregion
	    
	}
} // Jalvevo.Data
#pragma warning restore 1591
