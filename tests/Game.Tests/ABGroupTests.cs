/*
 * Checks that AB group data saved to PlayerPrefs is written as JSON and loads back with its names,
 * weights and optional-config tags. Also checks that a non-payer tag is not taken for the payer
 * tag.
 */
using System.Collections.Generic;
using System.IO;

using QuameVio.ServerService;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class ABGroupTests
	{
		/// <summary>
		/// Clears engine state and points PlayerPrefs at a new temporary file, so this test does
		/// not read keys saved by an earlier one.
		/// </summary>
		static void Start()
		{
			Engine.Reset();
			PlayerPrefs.UseFile(Path.GetTempFileName());
		}

		[Fact]
		public void GroupListIsSavedAsJsonAndReadBack()
		{
			Start();
			BaseABGroupData data = new BaseABGroupData();
			data.ABGroupList = new List<ABGroupInfo>
			{
				new ABGroupInfo(),
				new ABGroupInfo { GroupName = "B", RandomWeight = 3, OptionalConfig = "#payers" }
			};
			data.Save();

			Assert.StartsWith("{", PlayerPrefs.GetString("ABGroupDataConfig", string.Empty));
			BaseABGroupData loaded = BaseABGroupData.Load();
			Assert.Equal(new[] { "Default", "B" }, loaded.ABGroupList.ConvertAll(g => g.GroupName));
			Assert.Equal(3, loaded.ABGroupList[1].RandomWeight);
			Assert.True(ABGroupInfo.ContainsOptinalConfig(loaded.ABGroupList[1], ABOptionConfigEnum.Payer));
		}

		[Fact]
		public void NonPayerTagIsNotThePayerTag()
		{
			// Calls no Start, because this test saves and loads nothing.
			ABGroupInfo group = new ABGroupInfo { OptionalConfig = "#nonpayers" };

			// "#nonpayers" ends in "payers", so the payer check must not match on that tail alone.
			Assert.False(ABGroupInfo.ContainsOptinalConfig(group, ABOptionConfigEnum.Payer));
			Assert.True(ABGroupInfo.ContainsOptinalConfig(group, ABOptionConfigEnum.NonPayer));
		}
	}
}
