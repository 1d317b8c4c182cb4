/*
 * Maps Ce_ErpMessageAPI rows, each holding message content for a tid and ctid along with a userId,
 * two flags and a creation time. The class adds no queries of its own, so reads and writes go
 * through the members it inherits from ComBase.
 */
using System;
using Castle.ActiveRecord;
using NHibernate.Criterion;

namespace IxteNix
{
	#region CeErpMessageAPI
	/// <summary>
	/// Ce_ErpMessageAPI  
	/// </summary>
    [ActiveRecord("Ce_ErpMessageAPI")]
    public class CeErpMessageAPI:ComBase<CeErpMessageAPI>
    {
        #region 属性
        /// <summary>
        /// ID
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Native)]
        public int ID { get; set; }
        /// <summary>
        /// tid and ctid are plain text columns that start empty, not null, on a new object.
        /// </summary>
        private string _tid="";
		/// <summary>
		/// tid 
		/// </summary>
		[Property]
        public string tid
		{
			get { return _tid; }
			set { _tid=value; }
		}
		
        private string _ctid="";
		/// <summary>
		/// ctid 
		/// </summary>
		[Property]
        public string ctid
		{
			get { return _ctid; }
			set { _ctid=value; }
		}
		
        private int _userId;
		/// <summary>
		/// userId 
		/// </summary>
		[Property]
        public int userId
		{
			get { return _userId; }
			set { _userId=value; }
		}
		
        /// <summary>
        /// Content is free text with no length or format check in this class.
        /// </summary>
        private string _content="";
		/// <summary>
		/// content 
		/// </summary>
		[Property]
        public string content
		{
			get { return _content; }
			set { _content=value; }
		}
		
        /// <summary>
        /// isVisit and getToApi both start false on a new object until they are set and saved.
        /// </summary>
        private bool _isVisit;
		/// <summary>
		/// isVisit 
		/// </summary>
		[Property]
        public bool isVisit
		{
			get { return _isVisit; }
			set { _isVisit=value; }
		}
		
        private bool _getToApi;
		/// <summary>
		/// getToApi 
		/// </summary>
		[Property]
        public bool getToApi
		{
			get { return _getToApi; }
			set { _getToApi=value; }
		}
		
		/// <summary>
		/// creationtime 
		/// </summary>
		[Property]
        public DateTime? creationtime{get;set;}
		
		#endregion

        
    }
    #endregion
}
