/*
 * Plain result shapes that pair a package object with per-person statistics rows. Each row records
 * whether the person was transferred, plus optional text fields that default to empty strings.
 */
using System.Collections.Generic;

namespace Norrivio.Xsb.Utils
{
    public class UnionPackageStatItem
    {
		public bool transferred { get; set; }
		public string fio { get; set; }
		public string role { get; set; } // роль
		public string declineReason { get; set; }
		public string recommendation { get; set; }

		public UnionPackageStatItem(bool transferred, string fio = "", string role = "", string declineReason = "", string recommendation = "") {
			this.transferred = transferred;
			this.fio = fio;
			this.role = role;
			this.declineReason = declineReason;
			this.recommendation = recommendation;
		}
    }

    public class UnionPackageResponse
    {
		public object package { get; set; }

		public List<UnionPackageStatItem> statisticsList { get; set; }

		public UnionPackageResponse(object package, List<UnionPackageStatItem> statisticsList = null)
		{
			this.package = package;
			// A null list becomes an empty one, so statisticsList is never null right after
			// construction.
			this.statisticsList = statisticsList ?? new List<UnionPackageStatItem>();
		}
	}
}
