/*
 * Assigns the client to one weighted A/B test group and keeps that choice across runs. Init builds
 * the group list through the subclass's SetGroups, then PickABGroup either restores the stored
 * group name or draws a new group by weight and saves its name under "AB_GROUP". Subclasses must
 * fill m_groups in SetGroups, and the getters return whatever group Init settled on.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Security;
using System.Text;
using System.Linq;
using Core.Utils;


namespace Evrario
{
	//classes and functionality that are used across games

	public abstract class ClientAB:Core.Utils.MonoSingleton<ClientAB>
	{
	
		public class Group
		{
			public string m_name;
			public int m_weight;

			public Group(string name, int weight)
			{
				m_name = name;
				m_weight = weight;
			}
		}

		protected List<Group> m_groups;
		protected Group m_currentGroup;

		protected abstract void SetGroups();
		public abstract string GetClientABTestName();

		protected ClientAB()
		{

		}

		protected override void Init()
		{
			m_groups = new List<Group>();
			// SetGroups must run after the list exists and before PickABGroup, which reads
			// m_groups.
			SetGroups();
			PickABGroup();
		}
		private void PickABGroup()
		{
			if(!HasAlreadyBeenGivenAGroup())
			{
				//run the weighting mechanism, and save
				int totalWeighting = 0;
				for(int i = 0; i < m_groups.Count; i++)
				{
					totalWeighting += m_groups[i].m_weight;
				}
				// The int overload of Range excludes its maximum, giving 0..total-1, so the
				// increment makes it 1..total. With weights 1 and 3 (total 4), a draw of 1 picks
				// the first group and 2 to 4 pick the second, so each group's chance is
				// weight/total.
				int randomNumber = UnityEngine.Random.Range(0, totalWeighting);
				//0 range is inclusive of 0, I want it to be from 1
				randomNumber++;

				totalWeighting = 0;
				for(int i = 0; i< m_groups.Count; i++)
				{
					totalWeighting += m_groups[i].m_weight;
					if(randomNumber <= totalWeighting)
					{
						//we've got the right group
						m_currentGroup = m_groups[i];
						break;
					}
				}
				//save out the data
				SaveData();
			}
			else
			{
				LoadData();
			}

		}

		private void LoadData()
		{
			string groupName = SaveDataManager.GetString("AB_GROUP", string.Empty);
			bool shouldLoadFromIt = !string.IsNullOrEmpty(groupName);
			if(shouldLoadFromIt)
			{
				for(int i = 0; i < m_groups.Count; i++)
				{
					// No break, so with duplicate names the last match wins.
					if(m_groups[i].m_name == groupName)
					{
						m_currentGroup = m_groups[i];
					}
				}
			}
		}

		private void SaveData()
		{
			SaveDataManager.SetString("AB_GROUP", m_currentGroup.m_name);
		}

		private bool HasAlreadyBeenGivenAGroup()
		{
			string groupName = SaveDataManager.GetString("AB_GROUP", string.Empty);
			// A stored name that no longer matches any current group counts as unassigned, so the
			// client is drawn again.
			return !string.IsNullOrEmpty(groupName) && m_groups.Exists(group => group.m_name == groupName);
		}
		
		public string GetCurrentGroupID()
		{
			return m_currentGroup.m_name;
		}

		public Group GetCurrentGroup()
		{
			return m_currentGroup;
		}
	}
}
