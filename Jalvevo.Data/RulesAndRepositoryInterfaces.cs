/*
 * Declares an exception that carries a list of rule violations, an interface for entities that can
 * report their own violations and validate themselves, and six repository interfaces. Each
 * repository pairs save and delete with a queryable collection of one entity type. The exception
 * and the entity interface share the RuleViolation type, so violations gathered from an entity can
 * travel inside the exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data.Linq.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;

namespace Jalvevo.Data
{
	#region Rule Services
	/// <summary>
	/// Rule Violation Exception class to be thrown when a rule violation occurs.
	/// </summary>
	[Serializable()]
	public class RuleViolationException : Exception
	{
		/// <summary>
		/// Holds the same list reference given to the constructor, not a copy, so later changes to
		/// that list show here; it is null if null was passed.
		/// </summary>
		private List<RuleViolation> ruleValidationIssues;
		
		/// <summary>
		/// Issues
		/// </summary>
		public List<RuleViolation> RuleValidationIssues
		{
    		get {return ruleValidationIssues;}
    		// The private setter means only the constructor assigns the issues.
    		private set {ruleValidationIssues = value;}
		}
		
		/// <summary>
		/// The message becomes the base Exception message, and the list is stored unchecked.
		/// </summary>
		public RuleViolationException (string message, List<RuleViolation> rules) : base(message)
		{
			RuleValidationIssues = rules;
		}
	}

	/// <summary>
	/// Interface given to entities requiring rule checking
	/// </summary>
	public interface IRuleEntity
	{
		List<RuleViolation> GetRuleViolations();
		void OnValidate();        
	}
	#endregion
	
	#region Repositories and Interfaces
	/// <summary>
	/// Returning IQueryable lets callers add filters and ordering before the query runs, rather
	/// than loading the whole collection first.
	/// </summary>
	public interface IAssetRepository
	{
		void SaveAsset(Asset model);
		void DeleteAsset(Asset model);
		IQueryable<Asset> GetAssetCollection();
	}
	
	public interface IAssetTypeRepository
	{
		void SaveAssetType(AssetType model);
		void DeleteAssetType(AssetType model);
		IQueryable<AssetType> GetAssetTypeCollection();
	}
	
	public interface IKnowledgeAreaRepository
	{
		void SaveKnowledgeArea(KnowledgeArea model);
		void DeleteKnowledgeArea(KnowledgeArea model);
		IQueryable<KnowledgeArea> GetKnowledgeAreaCollection();
	}
	
	public interface IProcessAssetRepository
	{
		void SaveProcessAsset(ProcessAsset model);
		void DeleteProcessAsset(ProcessAsset model);
		IQueryable<ProcessAsset> GetProcessAssetCollection();
	}
	
	public interface IProcessGroupRepository
	{
		void SaveProcessGroup(ProcessGroup model);
		void DeleteProcessGroup(ProcessGroup model);
		IQueryable<ProcessGroup> GetProcessGroupCollection();
	}
	
	public interface IProcessRepository
	{
		void SaveProcess(Process model);
		void DeleteProcess(Process model);
		IQueryable<Process> GetProcessCollection();
	}
	#endregion
}
