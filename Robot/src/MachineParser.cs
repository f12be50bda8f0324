/*
 * Reads machine definitions into a static dictionary by DefID. Machines of the three camp types
 * are also added to per-camp lists. Equipment IDs are checked against ItemParser.ItemDefInfos, so
 * the item table must be loaded first. OnReset empties all four collections together.
 */
using System;
using System.Collections.Generic;
using Common;
using Robot;

namespace Robot {
    public class MachineParser : ConfigParserBase
    {
        public static Dictionary<int, MachineDef> MachineDefInfos = new Dictionary<int, MachineDef>();
        public static List<MachineDef> MachineDefInfos_Camp_1 = new List<MachineDef>();
        public static List<MachineDef> MachineDefInfos_Camp_2 = new List<MachineDef>();
        public static List<MachineDef> MachineDefInfos_Camp_3 = new List<MachineDef>();
        public override void ReadOneLine()
        {
            MachineDef curValue = new MachineDef();
            curValue.DefID = ReadNumber();

            curValue.machineName = ReadString();
            curValue.Desc = ReadString();
            curValue.Desc_2 = ReadString();
            curValue.PrefabName = ReadString();
            curValue.ImageName = ReadString();
            curValue.Level = ReadNumber();
            curValue.DeadSound = ReadString();
            curValue.HitSound = ReadString();
            curValue.machineType = (MachineType)ReadNumber();
            curValue.itemLevel = (ItemLevel)ReadNumber();
            curValue.weaponType = (WeaponType)ReadNumber();

            //初始
            curValue.Life = ReadNumber();
            curValue.Life_Add = ReadDouble();
            curValue.Def = ReadNumber();
            curValue.Def_Add = ReadDouble();
            curValue.DefMagic = ReadNumber();
            curValue.DefMagic_Add = ReadDouble();
            curValue.Speed = ReadNumber();
            curValue.Speed_Add = ReadDouble();
            curValue.Attack = ReadNumber();
            curValue.Attack_Add = ReadDouble();
            // Zero marks an empty equipment slot and is accepted. Any other ID must exist as an
            // item.
            for (int i = 0; i < curValue.EquipID.Length; i++)
            {               
                curValue.EquipID[i] = ReadNumber();
                if (curValue.EquipID[i] == 0 || ItemParser.ItemDefInfos.ContainsKey(curValue.EquipID[i]))
                    continue;

                // An unknown equipment ID logs the slot number, the item ID and the machine ID,
                // then abandons the row. The machine is not added to any collection, and its
                // remaining columns are not read. Example: EquipID values 0 then 1001, with 1001
                // not defined, log slot 2 and return.
                Console.WriteLine("机体表的EquipID_" + (i + 1) + "无此道具" + curValue.EquipID[i] + "，机体表号是:" + curValue.DefID);
                return;
            }
            curValue.AttackRate = ReadNumber();
            curValue.DodgeRate = ReadNumber();
            curValue.CriticalRate = ReadNumber();
            curValue.CriticalNotRate = ReadNumber();
            curValue.BuyPrice = ReadNumber();
            curValue.SellPrice = ReadNumber();
            // The skill and bond arrays each take as many columns as their fixed lengths.
            for (int i = 0; i < curValue.InitSkillID.Length; i++)
            {
                curValue.InitSkillID[i] = ReadNumber();
            }
            for (int i = 0; i < curValue.PassiveSkillID.Length; i++)
            {
                curValue.PassiveSkillID[i] = ReadNumber();
            }
            for (int i = 0; i < curValue.FettersArray.Length; i++)
            {
                curValue.FettersArray[i] = ReadNumber();
            }
            curValue.AnalyzeMoney = ReadNumber();
            curValue.BreachID = ReadNumber();
            curValue.RoleRate = ReadDouble();

            // Any other machine type goes only into the dictionary.
            switch (curValue.machineType)
            {
                case MachineType.TypeCamp_1: MachineDefInfos_Camp_1.Add(curValue); break;
                case MachineType.TypeCamp_2: MachineDefInfos_Camp_2.Add(curValue); break;
                case MachineType.TypeCamp_3: MachineDefInfos_Camp_3.Add(curValue); break;
            }

            // The camp lists are filled before this check, so a repeated DefID still lands in a
            // camp list while the dictionary keeps the first row.
            if(MachineDefInfos.ContainsKey(curValue.DefID))
            { 
                return;
            }
            MachineDefInfos[curValue.DefID] = curValue;
        }

        public override void OnReset()
        {
            MachineDefInfos.Clear();
            MachineDefInfos_Camp_1.Clear();
            MachineDefInfos_Camp_2.Clear();
            MachineDefInfos_Camp_3.Clear();
        }
    }
}
