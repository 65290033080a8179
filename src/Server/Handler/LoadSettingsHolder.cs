/*
 * Caches LOAD_SETTINGS entities on top of BaseObjectHolder and also searches them by a regular
 * expression on their name. The constructor binds the holder to the stored entity of LOAD_SETTINGS
 * and publishes itself through a static field.
 */
using GEst.Common;
using GEst.Common.Holders;
using GEst.Expression;

using ZENDATRA.Entities;
using System.Collections.Generic;

namespace ZENDATRA.Server.Handler
{
    class LoadSettingsHolder : BaseObjectHolder<string, LOAD_SETTINGS>
    {
        /// <summary>
        /// Each new instance overwrites this field in its constructor, so it refers to the most
        /// recently constructed holder.
        /// </summary>
        public static LoadSettingsHolder CurrentHolder;
        public LoadSettingsHolder()
			: base()
		{
            Description = "";
			this.storedEntity = LOAD_SETTINGS.storedEntity;
            CurrentHolder = this;
        }

        public override List<ProcessKey> GetProcessKeys()
        {
            // Builds on the base notify keys and then adds a process key on the Name attribute.
            List<ProcessKey> keys = base.GetNotifyKeys();
            keys.Add(new ProcessKey("Name", LOAD_SETTINGS.storedEntity));
            return keys;
        }
		
		protected override PathsCollection GetRequiredAttributes()
		{
			PathsCollection reqAtts = base.GetRequiredAttributes();
			reqAtts.Add(Step.All);
			return reqAtts;
		}

        protected override string GetHashKey(LOAD_SETTINGS bo)
		{
			// Joins the name and creation data with a hyphen, so a name of "Alpha" with creation
			// data 5 gives the key "Alpha-5".
			return string.Format("{0}-{1}", bo.Name.Value, bo.CreateData.Value);
        }

        public List<LOAD_SETTINGS> FindByRegex(ConstOperand param)
        {
            List<LOAD_SETTINGS> lstResult = new List<LOAD_SETTINGS>();
            Query query = new Query(LOAD_SETTINGS.storedEntity);
            // Matches the Name attribute against param with the REGEXP operator. The query returns
            // only the name, null results are dropped, and no match gives an empty list.
            Criterion criterion = new Criterion(new Path(LOAD_SETTINGS.siaName), param, CriterionOperator.REGEXP);
            query.ReturnAttributes = new PathsCollection(LOAD_SETTINGS.siaName);
            query.Condition = criterion;
            foreach (LOAD_SETTINGS ret in query.Run()) 
            {
                if (ret != null) 
                {
                    lstResult.Add(ret);
                }
            }
            return lstResult;
        }
    }
}
