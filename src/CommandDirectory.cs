/*
 * Builds, once per type initialization, a shared lookup table from each CommandList member to a
 * Command that pairs a MessageType tag with a text template. Templates use composite-format
 * placeholders. In most entries {0} is the prefix written before every controller variable name,
 * and {1} onward carry values or array indices. A few entries move the prefix to {1} or hard-code
 * it. Single reads, writes and bare commands are tagged ProtocolCommand, and templates that chain
 * several semicolon-terminated assignments or queries are tagged MultiVariable. The class only
 * stores templates and never fills the placeholders itself.
 */
using System;
using System.Collections.Generic;
using AAComm.Shared;

namespace RalleRio
{
	#region COMMUNICATION TYPE Enumerations
	/// <summary>
	/// Holds no state except the list dictionary. The static constructor fills it before the first
	/// access to list, so readers only see the complete table. If that constructor throws, every
	/// later access to list fails with TypeInitializationException.
	/// </summary>
	internal static class CommandDirectory
	{
        /// <summary>
        /// Because this is a const, its value is compiled into the code that reads it. Reading it
        /// does not run the static constructor, and code in other assemblies keeps the old value
        /// until it is rebuilt.
        /// </summary>
        public const int GroupMaskInAllStat = 0xFF;	// Max mask for AllStat command

        /// <summary>
        /// The field is public, static and not readonly, so any code can replace the dictionary or
        /// add and remove entries after construction. Reading a CommandList member that was never
        /// added with the indexer throws KeyNotFoundException; TryGetValue returns false instead.
        /// </summary>
        public static Dictionary<CommandList, Command> list;

		/// <summary>
		///  Initializes all command objects
		/// </summary>
		static CommandDirectory()
		{
			// Every entry below is inserted with Add rather than the indexer. Listing the same
			// CommandList key twice therefore throws ArgumentException inside the static
			// constructor, and the class becomes unusable instead of silently keeping the later
			// entry.
			list = new Dictionary<CommandList, Command>();
            // The whole template is {1}, so the second argument becomes the entire text and the
            // first argument is ignored. For example, ("A", "ASpeed=5") yields "ASpeed=5".
            // SendBulkRawCmd on the next line is the same pass-through, tagged MultiVariable
            // instead.
            list.Add(CommandList.SendRawCmd, new Command { Type = MessageType.ProtocolCommand, Value = "{1}" });
            list.Add(CommandList.SendBulkRawCmd, new Command { Type = MessageType.MultiVariable, Value = "{1}" });
            // These four AllStat entries are the only SingleVariableArray entries in the table.
            // They differ only in the literal bracketed index and share the shape
            // {0}AllStat[n],{1}, with a comma before the second argument rather than an equals
            // sign.
            list.Add(CommandList.GetAllAxisStatAGC30X, new Command { Type = MessageType.SingleVariableArray, Value = "{0}AllStat[7],{1}"  });
            list.Add(CommandList.GetAllAxisStatAGD155, new Command { Type = MessageType.SingleVariableArray, Value = "{0}AllStat[1],{1}"  });
            list.Add(CommandList.GetAllAxisStatAGM400, new Command { Type = MessageType.SingleVariableArray, Value = "{0}AllStat[15],{1}"  });
            list.Add(CommandList.GetAllAxisStatAGM800, new Command { Type = MessageType.SingleVariableArray, Value = "{0}AllStat[4095],{1}"  });
            // This is a pure query: eleven variable names, each preceded by the {0} prefix and
            // separated by semicolons, with no value placeholders. With prefix "A" the text starts
            // "ASpeed;AAccel;ADecel;" and ends "AMaxAcc" with no trailing semicolon, unlike the
            // DIO and AIO queries that follow.
            list.Add(CommandList.GetAllSettingsSingleAxis, new Command { Type = MessageType.MultiVariable, Value = "{0}Speed;{0}Accel;{0}Decel;{0}Jerk;{0}EmrgDec;{0}MotionMode;"
                        + "{0}MotorType;{0}InTargetTol;{0}InTargetTime;{0}MaxVel;{0}MaxAcc" });

            // Reads eight digital I/O settings; DInMode and DOutMode are read only at index 1.
            // This template is character for character the same as GetAllSettingsDIOCiMaster
            // below, so an edit to one does not reach the other.
            list.Add(CommandList.GetAllSettingsDIOAG300, new Command { Type = MessageType.MultiVariable, Value = "{0}DInFilt;{0}DInLog;{0}BiDirConfig;{0}DInMode[1];"
                        + "{0}DOutLog;{0}DOutType;{0}DOutPort;{0}DOutMode[1];" });
            // Reads nine analog settings, each only at index 1, and ends with a semicolon. It is
            // identical to GetAllSettingsAIOCiMaster below and must be edited separately.
            list.Add(CommandList.GetAllSettingsAIOAG300, new Command { Type = MessageType.MultiVariable, Value = "{0}AInMode[1];{0}AInOffset[1];" +
                            "{0}AInGain[1];{0}AInFilt[1];{0}AInDB[1];{0}AOutMode[1];{0}AOutOffset[1];" +
                            "{0}AOutShifts[1];{0}AOutPort[1];" });

            // Same text as the AG300 digital query above; the two keys are distinct entries that
            // only happen to share a template.
            list.Add(CommandList.GetAllSettingsDIOCiMaster, new Command { Type = MessageType.MultiVariable, Value = "{0}DInFilt;{0}DInLog;{0}BiDirConfig;{0}DInMode[1];"
                        + "{0}DOutLog;{0}DOutType;{0}DOutPort;{0}DOutMode[1];" });
            list.Add(CommandList.GetAllSettingsAIOCiMaster, new Command { Type = MessageType.MultiVariable, Value = "{0}AInMode[1];{0}AInOffset[1];" +
                            "{0}AInGain[1];{0}AInFilt[1];{0}AInDB[1];{0}AOutMode[1];{0}AOutOffset[1];" +
                            "{0}AOutShifts[1];{0}AOutPort[1];" });
            // Reads back the three CNCA variables that SetEmergencyDeceleration, SetSpeedPercent
            // and SetEncRatio write in the Group Control section, in that same order.
            list.Add(CommandList.GetAllSettingsGroupAG300, new Command { Type = MessageType.MultiVariable, Value = "{0}CNCAEmrgDec;{0}CNCAPercents;{0}CNCAEncRatio"  });
            // CiSyncDef and CiStatus are read only at index 1. SetCiSyncDef further down likewise
            // writes only CiSyncDef[1].
            list.Add(CommandList.GetAllSettingsCiSlave, new Command { Type = MessageType.MultiVariable, Value = "{0}CiDeviceType;{0}CiSyncDef[1];{0}CiStatus[1];"  });
            
            // Uses the comma form seen in the AllStat queries rather than an assignment. Filled
            // with "A" and 0 it becomes "ASetPosition,0".
            list.Add(CommandList.SetPosition, new Command { Type = MessageType.ProtocolCommand, Value = "{0}SetPosition,{1}" });
            // ServoOn and ServoOff use only the prefix. The motor state is a literal 1 or 0 inside
            // the template, so any value argument passed with them has no effect.
            list.Add(CommandList.ServoOn, new Command { Type = MessageType.ProtocolCommand, Value = "{0}MotorOn=1" });
            list.Add(CommandList.ServoOff, new Command { Type = MessageType.ProtocolCommand, Value = "{0}MotorOn=0" });
            // Writes a fixed literal to ComtMode[5]. There is no value placeholder, so the number
            // can only be changed by editing this template.
            list.Add(CommandList.CommuteDefault, new Command { Type = MessageType.ProtocolCommand, Value = "{0}ComtMode[5]=1282" });
            // Abort, Stop, StopRepetitive and MotionBegin are bare commands made of the prefix and
            // a keyword. Filled with "B", Abort becomes "BAbort".
            list.Add(CommandList.Abort, new Command { Type = MessageType.ProtocolCommand, Value = "{0}Abort" });
            list.Add(CommandList.Stop, new Command { Type = MessageType.ProtocolCommand, Value = "{0}Stop" });
            list.Add(CommandList.StopRepetitive, new Command { Type = MessageType.ProtocolCommand, Value = "{0}StopRep" });
            list.Add(CommandList.MotionBegin, new Command { Type = MessageType.ProtocolCommand, Value = "{0}Begin" });
            // The setters from here through SetInTargetTime share the shape {0}Name={1}; for
            // example "B" and 2000 give "BSpeed=2000". If a double is handed straight to
            // String.Format, it is formatted with the current culture, which decides the decimal
            // separator.
            list.Add(CommandList.SetSpeed, new Command { Type = MessageType.ProtocolCommand, Value = "{0}Speed={1}" });
            list.Add(CommandList.SetAccel, new Command { Type = MessageType.ProtocolCommand, Value = "{0}Accel={1}" });
            list.Add(CommandList.SetDecel, new Command { Type = MessageType.ProtocolCommand, Value = "{0}Decel={1}" });
            list.Add(CommandList.SetEmrgDecel, new Command { Type = MessageType.ProtocolCommand, Value = "{0}EmrgDec={1}" });
            // The enum name differs from the variable: SetSmoothFactor writes {0}Jerk, which
            // GetAllSettingsSingleAxis reads as its fourth value.
            list.Add(CommandList.SetSmoothFactor, new Command { Type = MessageType.ProtocolCommand, Value = "{0}Jerk={1}" });
            // CiConnect and CiDisconnect take only the prefix and carry no value.
            list.Add(CommandList.CiConnect, new Command { Type = MessageType.ProtocolCommand, Value = "{0}CiConnect" });
            list.Add(CommandList.CiDisconnect, new Command { Type = MessageType.ProtocolCommand, Value = "{0}CiDisconnect" });
			// Position Control
			list.Add(CommandList.SetMotorType, new Command { Type = MessageType.ProtocolCommand, Value = "{0}MotorType={1}" });
			list.Add(CommandList.SetMotionMode, new Command { Type = MessageType.ProtocolCommand, Value = "{0}MotionMode={1}" });
			// InTargetTol and InTargetTime written here are two of the values
			// GetAllSettingsSingleAxis reads back.
			list.Add(CommandList.SetInTargetTol, new Command { Type = MessageType.ProtocolCommand, Value = "{0}InTargetTol={1}" });
            list.Add(CommandList.SetInTargetTime, new Command { Type = MessageType.ProtocolCommand, Value = "{0}InTargetTime={1}" });

            // Zeroes RelTrgt, writes AbsTrgt from {1}, then inserts {2} verbatim directly before
            // the MotionStat query. Because nothing separates {2} from what follows, the inserted
            // text must be empty or end in a semicolon. With "A", 5000 and "ABegin;" the result is
            // "ARelTrgt=0;AAbsTrgt=5000;ABegin;AMotionStat;". Unlike MoveRel, this template writes
            // no Begin of its own.
            list.Add(CommandList.MoveAbs, new Command { Type = MessageType.MultiVariable, Value = "{0}RelTrgt=0;{0}AbsTrgt={1};{2}{0}MotionStat;" });
            // Writes MotionMode=2, zeroes RelTrgt, sets AbsTrgt from {1} and RptWait from {2},
            // issues Begin, then inserts {3} verbatim before the MotionStat query. With "A", 1000,
            // 50 and "" it gives
            // "AMotionMode=2;ARelTrgt=0;AAbsTrgt=1000;ARptWait=50;ABegin;AMotionStat;".
            list.Add(CommandList.MoveAbsRepetitive, new Command { Type = MessageType.MultiVariable, Value = "{0}MotionMode=2;{0}RelTrgt=0;" +
                     "{0}AbsTrgt={1};{0}RptWait={2};{0}Begin;{3}{0}MotionStat;" });
            // Sets MotionMode=1 and RelTrgt from {1}, issues Begin, and only then inserts the
            // verbatim {2} ahead of the MotionStat query. The caller's extra text therefore comes
            // after the motion has been started, and AbsTrgt is not touched.
            list.Add(CommandList.MoveRel, new Command { Type = MessageType.MultiVariable, Value = "{0}MotionMode=1;{0}RelTrgt={1};{0}Begin;" +
                    "{2}{0}MotionStat;" });
            // Uses the same mode literal as MoveAbsRepetitive but targets through RelTrgt and
            // never writes AbsTrgt. {2} is the RptWait value and {3} the verbatim insert, so the
            // template references four arguments after the prefix.
            list.Add(CommandList.MoveRelRepetitive, new Command { Type = MessageType.MultiVariable, Value = "{0}MotionMode=2;{0}RelTrgt={1};" +
                    "{0}RptWait={2};{0}Begin;{3}{0}MotionStat;" });

            // Writes MotionMode=0 and Speed from {1}, then begins and queries MotionStat, with no
            // target variable. It assigns the same Speed variable that SetSpeed writes.
            list.Add(CommandList.Jog, new Command { Type = MessageType.MultiVariable, Value = "{0}MotionMode=0;{0}Speed={1};{0}Begin;{0}MotionStat;" });
			
            // Home Sequence
            list.Add(CommandList.HomeToLimit, new Command { Type = MessageType.MultiVariable, Value = "{0}HomingDef[1]=1;{0}HomingDef[2]={1};{0}HomingDef[3]={2};"
                    + "{0}HomingDef[4]={3};{0}HomingDef[5]={5};{0}HomingDef[11]=6;{0}HomingDef[12]={4};{0}HomingDef[13]={5};{0}HomingDef[21]=0;"
                    + "{0}HomingOn=1;"  });
            // The three target-driven homing entries program HomingDef in blocks of ten indices (1
            // to 5, 11 to 15, 21 to 25 and so on), each block opened by a fixed literal. Every
            // sequence ends by writing a literal 0 to the first index of the next block, then
            // HomingOn=1. Each template references placeholders up to {5}, and when filled with
            // String.Format a missing argument throws FormatException.
            list.Add(CommandList.HomeToIndex, new Command { Type = MessageType.MultiVariable, Value = "{0}HomingDef[1]=4;{0}HomingDef[2]={1};"
                    + "{0}HomingDef[3]={2};{0}HomingDef[4]={3};{0}HomingDef[5]={5};{0}HomingDef[11]=5;{0}HomingDef[12]={1};{0}HomingDef[13]={2};"
                    + "{0}HomingDef[14]={3};{0}HomingDef[15]={5};{0}HomingDef[21]=6;{0}HomingDef[22]={4};{0}HomingDef[23]={5};"
                    + "{0}HomingDef[31]=0;{0}HomingOn=1;"  });
            // Four blocks precede the closing 0. The first three (indices 1, 11 and 21) each take
            // {1}, {2}, {3} and {5}, and the last block at 31 takes only {4} and {5}. HomeToLimit
            // and HomeToIndex above follow the same rule: the block opened by literal 6 takes {4}
            // and {5}.
            list.Add(CommandList.HomeToLimitThenIndex, new Command { Type = MessageType.MultiVariable, Value = "{0}HomingDef[1]=1;{0}HomingDef[2]={1};"
                    + "{0}HomingDef[3]={2};{0}HomingDef[4]={3};{0}HomingDef[5]={5};{0}HomingDef[11]=4;{0}HomingDef[12]={1};{0}HomingDef[13]={2};"
                    + "{0}HomingDef[14]={3};{0}HomingDef[15]={5};{0}HomingDef[21]=5;{0}HomingDef[22]={1};{0}HomingDef[23]={2};{0}HomingDef[24]={3};"
                    + "{0}HomingDef[25]={5};{0}HomingDef[31]=6;{0}HomingDef[32]={4};{0}HomingDef[33]={5};{0}HomingDef[41]=0;{0}HomingOn=1;" });
            // Writes only HomingOn=1 and leaves every HomingDef index untouched, unlike the three
            // sequences above.
            list.Add(CommandList.HomeSequenceFromFlash, new Command { Type = MessageType.MultiVariable, Value = "{0}HomingOn=1;" });
           
            // The template is just {0}, so the first argument becomes the entire text rather than
            // acting as a prefix.
            list.Add(CommandList.HomeSequeceFromFile, new Command { Type = MessageType.MultiVariable, Value = "{0}" });
            
            // IO Control
            list.Add(CommandList.SetDInFilt, new Command { Type = MessageType.ProtocolCommand, Value = "{0}DInFilt={1}" });
            list.Add(CommandList.SetDInLog, new Command { Type = MessageType.ProtocolCommand, Value = "{0}DInLog={1}" });
            // DInLogHigh has a setter here, but neither digital I/O settings query reads it back.
            list.Add(CommandList.SetDInLogHigh, new Command { Type = MessageType.ProtocolCommand, Value = "{0}DInLogHigh={1}" });
            // Indexed setters here take the value in {1} and the array index in {2}, the reverse
            // of their order in the text. "{0}DInMode[{2}]={1}" with "A", 3 and 2 gives
            // "ADInMode[2]=3". The analog input and output setters below follow the same order.
            list.Add(CommandList.SetDInMode, new Command { Type = MessageType.ProtocolCommand, Value = "{0}DInMode[{2}]={1}" });
            list.Add(CommandList.SetDOutMode, new Command { Type = MessageType.ProtocolCommand, Value = "{0}DOutMode[{2}]={1}" });
            list.Add(CommandList.SetDOutType, new Command { Type = MessageType.ProtocolCommand, Value = "{0}DOutType={1}" });
            list.Add(CommandList.SetDOutLog, new Command { Type = MessageType.ProtocolCommand, Value = "{0}DOutLog={1}" });
            list.Add(CommandList.SetDOutPort, new Command { Type = MessageType.ProtocolCommand, Value = "{0}DOutPort={1}" });
            // The three bit commands put the bit number from {1} inside the brackets and assign no
            // value. They differ only in the letter before Bit in the variable name.
            list.Add(CommandList.DOutPortSet, new Command { Type = MessageType.ProtocolCommand, Value = "{0}DOutPortSBit[{1}]" });
            list.Add(CommandList.DOutPortClear, new Command { Type = MessageType.ProtocolCommand, Value = "{0}DOutPortCBit[{1}]" });
            list.Add(CommandList.DOutPortToggle, new Command { Type = MessageType.ProtocolCommand, Value = "{0}DOutPortTBit[{1}]" });
            list.Add(CommandList.SetDOutSelect, new Command { Type = MessageType.ProtocolCommand, Value = "{0}DOutSelect[{2}]={1}" });
            // Analog Input
            list.Add(CommandList.SetAInGain, new Command { Type = MessageType.ProtocolCommand, Value = "{0}AInGain[{2}]={1}" });
            list.Add(CommandList.SetAInFilt, new Command { Type = MessageType.ProtocolCommand, Value = "{0}AInFilt[{2}]={1}" });
            list.Add(CommandList.SetAInOffset, new Command { Type = MessageType.ProtocolCommand, Value = "{0}AInOffset[{2}]={1}" });
            list.Add(CommandList.SetAInMode, new Command { Type = MessageType.ProtocolCommand, Value = "{0}AInMode[{2}]={1}" });
            // The AIO settings queries read AInDB only at index 1, while this setter can address
            // any index through {2}.
            list.Add(CommandList.SetAInDB, new Command { Type = MessageType.ProtocolCommand, Value = "{0}AInDB[{2}]={1}" });

            // Open Loop
            list.Add(CommandList.SetAOutPort_OpenLoop, new Command { Type = MessageType.MultiVariable, Value = "{0}MotorOn=0;{0}OpenLoopOn=1;{0}MotorOn=1;{0}OpenLoopCurr={1};" });
            // Analog Output
            list.Add(CommandList.SetAOutPort, new Command { Type = MessageType.ProtocolCommand, Value = "{0}AOutPort[{2}]={1}" });
            // The open-loop entry two lines up sends MotorOn=0, OpenLoopOn=1 and MotorOn=1 before
            // OpenLoopCurr={1}, all in one MultiVariable message. The analog output setters here
            // instead write a single indexed variable each.
            list.Add(CommandList.SetAOutMode, new Command { Type = MessageType.ProtocolCommand, Value = "{0}AOutMode[{2}]={1}" });
            list.Add(CommandList.SetAOutOffset, new Command { Type = MessageType.ProtocolCommand, Value = "{0}AOutOffset[{2}]={1}" });
            list.Add(CommandList.SetAOutShifts, new Command { Type = MessageType.ProtocolCommand, Value = "{0}AOutShifts[{2}]={1}" });
            // This setter sits with the analog outputs, but BiDirConfig is read back by the
            // digital I/O settings queries.
            list.Add(CommandList.SetBiDirConfig, new Command { Type = MessageType.ProtocolCommand, Value = "{0}BiDirConfig={1}" });
            
            // Group Control
            list.Add(CommandList.SetGroupMotionMode, new Command { Type = MessageType.ProtocolCommand, Value = "{0}MotionMode=11" });
            // The two push entries pass {1} through unchanged, like SendRawCmd, and ignore {0}.
            // They carry the CNCABin1 and CNCABin2 tags instead of ProtocolCommand.
            list.Add(CommandList.CNCAPushSeg, new Command { Type = MessageType.CNCABin1, Value = "{1}" });
            list.Add(CommandList.CNCAPushMultiSeg, new Command { Type = MessageType.CNCABin2, Value = "{1}" });
            // CNCAPushParam and CNCAPushType hard-code the A prefix and contain no {0}, so the
            // prefix argument has no effect. With {1}=3 the text is always "ACNCAPushParam=3".
            list.Add(CommandList.CNCAPushParam, new Command { Type = MessageType.ProtocolCommand, Value = "ACNCAPushParam={1}" });
            list.Add(CommandList.CNCAPushType, new Command { Type = MessageType.ProtocolCommand, Value = "ACNCAPushType={1}" });
            list.Add(CommandList.GroupClearBuffer, new Command { Type = MessageType.ProtocolCommand, Value = "{0}CNCAClear" });
            // Pause and resume write literal 1 and 0 to CNCAPause under the group prefix.
            // GroupStop sends StopCNCA, a different keyword from the single-axis Stop.
            list.Add(CommandList.GroupPause, new Command { Type = MessageType.ProtocolCommand, Value = "{0}CNCAPause=1" });
            list.Add(CommandList.GroupResume, new Command { Type = MessageType.ProtocolCommand, Value = "{0}CNCAPause=0" });
            list.Add(CommandList.GroupStop, new Command { Type = MessageType.ProtocolCommand, Value = "{0}StopCNCA" });
            // These three setters write exactly the variables GetAllSettingsGroupAG300 reads, in
            // the same order.
            list.Add(CommandList.SetEmergencyDeceleration, new Command { Type = MessageType.ProtocolCommand, Value = "{0}CNCAEmrgDec={1}" });
            list.Add(CommandList.SetSpeedPercent, new Command { Type = MessageType.ProtocolCommand, Value = "{0}CNCAPercents={1}" });
            list.Add(CommandList.SetEncRatio, new Command { Type = MessageType.ProtocolCommand, Value = "{0}CNCAEncRatio={1}" });
            
            // CAN Integration Commands
            list.Add(CommandList.SetCiDeviceType, new Command { Type = MessageType.ProtocolCommand, Value = "{0}CiDeviceType={1}" });
            // The index is fixed at 1, so only CiSyncDef[1] can be written through this entry.
            list.Add(CommandList.SetCiSyncDef, new Command { Type = MessageType.ProtocolCommand, Value = "{0}CiSyncDef[1]={1}" });

            // Event Control
            list.Add(CommandList.EventOn, new Command { Type = MessageType.ProtocolCommand, Value = "{0}EventOn=1" });
            // EventOn and EventOff switch by a literal 1 or 0. The setters that follow each take a
            // single value in {1}. Five of their variables (EventPulseWid, EventType, EventBegPos,
            // EventEndPos and EventGap) are the ones GetAllSettingsAxisEvent reads together.
            list.Add(CommandList.EventOff, new Command { Type = MessageType.ProtocolCommand, Value = "{0}EventOn=0" });
            list.Add(CommandList.SetPulseWidth, new Command { Type = MessageType.ProtocolCommand, Value = "{0}EventPulseWid={1}" });
            list.Add(CommandList.SetEventType, new Command { Type = MessageType.ProtocolCommand, Value = "{0}EventType={1}" });
            list.Add(CommandList.SelectEvent, new Command { Type = MessageType.ProtocolCommand, Value = "{0}EventSelect={1}" });
            list.Add(CommandList.SetEventBeginPos, new Command { Type = MessageType.ProtocolCommand, Value = "{0}EventBegPos={1}" });
            list.Add(CommandList.SetEventEndPos, new Command { Type = MessageType.ProtocolCommand, Value = "{0}EventEndPos={1}" });
            list.Add(CommandList.SetEventGap, new Command { Type = MessageType.ProtocolCommand, Value = "{0}EventGap={1}" });
            list.Add(CommandList.SetEventTableBegIdx, new Command { Type = MessageType.ProtocolCommand, Value = "{0}EventTableBeg={1}" });
            list.Add(CommandList.SetEventTableEndIdx, new Command { Type = MessageType.ProtocolCommand, Value = "{0}EventTableEnd={1}" });
            // The two event table setters take the table index in {1} and the value in {2}, the
            // opposite of the DInMode-style setters. "{0}EventTable[{1}]={2}" with "A", 4 and 1500
            // gives "AEventTable[4]=1500".
            list.Add(CommandList.SetEventTableSelect, new Command { Type = MessageType.ProtocolCommand, Value = "{0}EventTableSel[{1}]={2}" });
            list.Add(CommandList.SetEventTablePosition, new Command { Type = MessageType.ProtocolCommand, Value = "{0}EventTable[{1}]={2}" });
            // Despite its enum name lacking a Set prefix, this entry assigns EventCntr from {1}.
            list.Add(CommandList.EventCntr, new Command { Type = MessageType.ProtocolCommand, Value = "{0}EventCntr={1}" });
            
            // Lock Position
            list.Add(CommandList.SetLockEn, new Command { Type = MessageType.ProtocolCommand, Value = "{0}LockEn={1}" });
            // GetLockSrc and GetLockValTable are reads with no equals sign, still tagged
            // ProtocolCommand. GetLockValTable takes the table index in {1}.
            list.Add(CommandList.GetLockSrc, new Command { Type = MessageType.ProtocolCommand, Value = "{0}LockSrc" });
            list.Add(CommandList.SetLockSrc, new Command { Type = MessageType.ProtocolCommand, Value = "{0}LockSrc={1}" });
            list.Add(CommandList.GetLockValTable, new Command { Type = MessageType.ProtocolCommand, Value = "{0}LockValTable[{1}]" });

            // User Parameters
            list.Add(CommandList.GetUserParam, new Command { Type = MessageType.ProtocolCommand, Value = "{0}UserParam[{1}]" });
            // The index is in {1} and the value in {2}: "A", 5 and 7 give "AUserParam[5]=7".
            list.Add(CommandList.SetUserParam, new Command { Type = MessageType.ProtocolCommand, Value = "{0}UserParam[{1}]={2}" });
            // Writes both UserPWM slots and UserPWMDiv from {1} to {3}. GetAllSettingUserPWM on
            // the next line reads the same three variables in the same order.
            list.Add(CommandList.SetUserPWM, new Command { Type = MessageType.MultiVariable, Value = "{0}UserPWM[1]={1};{0}UserPWM[2]={2};{0}UserPWMDiv={3}" });
            list.Add(CommandList.GetAllSettingUserPWM, new Command { Type = MessageType.MultiVariable, Value = "{0}UserPWM[1];{0}UserPWM[2];{0}UserPWMDiv" });
            // Reads fourteen mapping values. MapEncoder, MapLength, MapPosGap and MapStartPos are
            // each read at indices 1 to 3, and MapStartIndex and MapType are read as scalars. The
            // setters below write the same groups.
            list.Add(CommandList.GetAllSettingErrMap, new Command { Type = MessageType.MultiVariable, Value =
                "{0}MapEncoder[1];{0}MapEncoder[2];{0}MapEncoder[3];" +
                "{0}MapLength[1];{0}MapLength[2];{0}MapLength[3];" +
                "{0}MapPosGap[1];{0}MapPosGap[2];{0}MapPosGap[3];" +
                "{0}MapStartIndex;" +
                "{0}MapStartPos[1];{0}MapStartPos[2];{0}MapStartPos[3];" +
                "{0}MapType" });
            // Each three-slot Map setter writes slot n from argument {n}. SetMapEncoder with "A",
            // 1, 2 and 3 gives "AMapEncoder[1]=1;AMapEncoder[2]=2;AMapEncoder[3]=3", so all three
            // slots are written even when only one changes.
            list.Add(CommandList.SetMapEncoder, new Command { Type = MessageType.MultiVariable, Value = "{0}MapEncoder[1]={1};{0}MapEncoder[2]={2};{0}MapEncoder[3]={3}" });
            list.Add(CommandList.SetMapLength, new Command { Type = MessageType.MultiVariable, Value = "{0}MapLength[1]={1};{0}MapLength[2]={2};{0}MapLength[3]={3}" });
            list.Add(CommandList.SetMapPosGap, new Command { Type = MessageType.MultiVariable, Value = "{0}MapPosGap[1]={1};{0}MapPosGap[2]={2};{0}MapPosGap[3]={3}" });
            // A single-value ProtocolCommand, unlike the neighboring Map setters, which write
            // slots 1 to 3 in one MultiVariable message.
            list.Add(CommandList.SetMapStartIndex, new Command { Type = MessageType.ProtocolCommand, Value = "{0}MapStartIndex={1}" });
            list.Add(CommandList.SetMapStartPos, new Command { Type = MessageType.MultiVariable, Value = "{0}MapStartPos[1]={1};{0}MapStartPos[2]={2};{0}MapStartPos[3]={3}" });
            list.Add(CommandList.SetMapType, new Command { Type = MessageType.ProtocolCommand, Value = "{0}MapType={1}" });
            // The table index is in {1} and the value in {2}. GetMapTable on the next line reads a
            // single index without assigning.
            list.Add(CommandList.SetMapTable, new Command { Type = MessageType.ProtocolCommand, Value = "{0}MapTable[{1}]={2}" });
            list.Add(CommandList.GetMapTable, new Command { Type = MessageType.ProtocolCommand, Value = "{0}MapTable[{1}]" });

            // Gantry
            list.Add(CommandList.GetGantryOn, new Command { Type = MessageType.ProtocolCommand, Value = "{0}GantryOn" });
            // Gantry entries come in pairs: the Get form is the bare variable, and the Set form
            // appends ={1} to the same name. A new gantry variable therefore takes two entries.
            list.Add(CommandList.SetGantryOn, new Command { Type = MessageType.ProtocolCommand, Value = "{0}GantryOn={1}" });
            list.Add(CommandList.GetGantryAccFFW, new Command { Type = MessageType.ProtocolCommand, Value = "{0}GantryAccFFW" });
            list.Add(CommandList.SetGantryAccFFW, new Command { Type = MessageType.ProtocolCommand, Value = "{0}GantryAccFFW={1}" });
            list.Add(CommandList.GetGantryPosGain, new Command { Type = MessageType.ProtocolCommand, Value = "{0}GantryPosGain" });
            list.Add(CommandList.SetGantryPosGain, new Command { Type = MessageType.ProtocolCommand, Value = "{0}GantryPosGain={1}" });
            list.Add(CommandList.GetGantryVelGain, new Command { Type = MessageType.ProtocolCommand, Value = "{0}GantryVelGain" });
            list.Add(CommandList.SetGantryVelGain, new Command { Type = MessageType.ProtocolCommand, Value = "{0}GantryVelGain={1}" });
            list.Add(CommandList.GetGantryVelKi, new Command { Type = MessageType.ProtocolCommand, Value = "{0}GantryVelKi" });
            list.Add(CommandList.SetGantryVelKi, new Command { Type = MessageType.ProtocolCommand, Value = "{0}GantryVelKi={1}" });
            list.Add(CommandList.GetGantryFdbk, new Command { Type = MessageType.ProtocolCommand, Value = "{0}GantryFdbk" });
            list.Add(CommandList.SetGantryFdbk, new Command { Type = MessageType.ProtocolCommand, Value = "{0}GantryFdbk={1}" });
            list.Add(CommandList.GetGantryOffset, new Command { Type = MessageType.ProtocolCommand, Value = "{0}GantryOffset" });
            list.Add(CommandList.SetGantryOffset, new Command { Type = MessageType.ProtocolCommand, Value = "{0}GantryOffset={1}" });
            list.Add(CommandList.GetGantryYawRef, new Command { Type = MessageType.ProtocolCommand, Value = "{0}GantryYawRef" });
            list.Add(CommandList.SetGantryYawRef, new Command { Type = MessageType.ProtocolCommand, Value = "{0}GantryYawRef={1}" });

            // Combined Axis Event

            list.Add(CommandList.GetAllSettingsAxisEvent, new Command
            {
                Type = MessageType.MultiVariable,
                Value = "{0}EventPulseWid;{0}EventType;{0}EventBegPos;{0}EventEndPos;{0}EventGap"
            });

            // Combined/Indexers Controls and Commands

            list.Add(CommandList.GetOperateModeSwitch, new Command { Type = MessageType.MultiVariable, Value = "{0}OperationMode;{0}ModeSwitchPos[1];{0}ModeSwitchPos[2];" });
            // The three GoTo commands use only the prefix. GetOperateModeSwitch just above reads
            // OperationMode together with both ModeSwitchPos slots.
            list.Add(CommandList.GotoForceMode, new Command { Type = MessageType.ProtocolCommand, Value = "{0}GoToForceMode" });
            list.Add(CommandList.GotoCurrMode, new Command { Type = MessageType.ProtocolCommand, Value = "{0}GoToCurrMode" });
            list.Add(CommandList.GotoPosMode, new Command { Type = MessageType.ProtocolCommand, Value = "{0}GoToPosMode" });
            // Writes PosPosFlag from {1} and PosPosTh from {2}. Both are also read back by
            // GetAlllSettingsAxisForceCurrent.
            list.Add(CommandList.SetAutoSwitchPos, new Command { Type = MessageType.MultiVariable, Value = "{0}PosPosFlag={1};{0}PosPosTh={2};" });
            // Writes RetractTarget from {1} and RetraceSpeed from {2}, with the variable names as
            // spelled here. Neither name appears in the combined force/current query.
            list.Add(CommandList.SetAutoRetract, new Command { Type = MessageType.MultiVariable, Value = "{0}RetractTarget={1};{0}RetraceSpeed={2};" });

            //  Current

            list.Add(CommandList.SetCurrTunePI, new Command { Type = MessageType.MultiVariable, Value = "{0}CurrGain={1};{0}CurrKi={2};" });
            // SetCurrTunePI above writes CurrGain and CurrKi, while this entry reads CurrRef and
            // MotorCurr. All four are also part of the combined force/current query.
            list.Add(CommandList.GetCurrStatus, new Command {Type = MessageType.MultiVariable, Value = "{0}CurrRef;{0}MotorCurr;" });
            // Current Mode SW Trigger Source
            list.Add(CommandList.SetCurrModeSWTrigSrc, new Command
            {
                Type = MessageType.MultiVariable,
                Value = "{0}CurrPosErrTh={1};{0}CurrCurrTh={2};{0}CurrCurrThDir={3};{0}CurrAInTh={4};"
            });

            // current command slope

            list.Add(CommandList.SetCurrCmdSource, new Command { Type = MessageType.ProtocolCommand,
                Value = "{0}CurrCmdSrc={1}"});
            // Writes twenty CurrCmdSlope slots, slot k taking argument {k+1}: slot 1 from {2} and
            // slot 20 from {21}. The template never references {1}, yet placeholders reach {21},
            // so twenty-two arguments must be supplied when it is filled with String.Format.
            list.Add(CommandList.SetCurrCmdSlope, new Command(){Type = MessageType.MultiVariable, Value = "{0}CurrCmdSlope[1]={2};"
                + "{0}CurrCmdSlope[2]={3};{0}CurrCmdSlope[3]={4};{0}CurrCmdSlope[4]={5};{0}CurrCmdSlope[5]={6};{0}CurrCmdSlope[6]={7};"
                + "{0}CurrCmdSlope[7]={8};{0}CurrCmdSlope[8]={9};{0}CurrCmdSlope[9]={10};{0}CurrCmdSlope[10]={11};{0}CurrCmdSlope[11]={12};"
                + "{0}CurrCmdSlope[12]={13};{0}CurrCmdSlope[13]={14};{0}CurrCmdSlope[14]={15};{0}CurrCmdSlope[15]={16};{0}CurrCmdSlope[16]={17};"
                + "{0}CurrCmdSlope[17]={18};{0}CurrCmdSlope[18]={19};{0}CurrCmdSlope[19]={20};{0}CurrCmdSlope[20]={21};" });
            // Same layout as the slope entry above: twenty CurrCmdHTime slots filled from {2} to
            // {21}, with {1} not referenced.
            list.Add(CommandList.SetCurrCmdHTime, new Command(){Type = MessageType.MultiVariable, Value = "{0}CurrCmdHTime[1]={2};"
                + "{0}CurrCmdHTime[2]={3};{0}CurrCmdHTime[3]={4};{0}CurrCmdHTime[4]={5};{0}CurrCmdHTime[5]={6};{0}CurrCmdHTime[6]={7};"
                + "{0}CurrCmdHTime[7]={8};{0}CurrCmdHTime[8]={9};{0}CurrCmdHTime[9]={10};{0}CurrCmdHTime[10]={11};{0}CurrCmdHTime[11]={12};"
                + "{0}CurrCmdHTime[12]={13};{0}CurrCmdHTime[13]={14};{0}CurrCmdHTime[14]={15};{0}CurrCmdHTime[15]={16};{0}CurrCmdHTime[16]={17};"
                + "{0}CurrCmdHTime[17]={18};{0}CurrCmdHTime[18]={19};{0}CurrCmdHTime[19]={20};{0}CurrCmdHTime[20]={21};" });
            // Same layout again for CurrCmdVal. Slopes, hold times and values are sent as three
            // separate messages, one per array.
            list.Add(CommandList.SetCurrCmdVal, new Command(){Type = MessageType.MultiVariable, Value = "{0}CurrCmdVal[1]={2};"
                            + "{0}CurrCmdVal[2]={3};{0}CurrCmdVal[3]={4};{0}CurrCmdVal[4]={5};{0}CurrCmdVal[5]={6};{0}CurrCmdVal[6]={7};"
                            + "{0}CurrCmdVal[7]={8};{0}CurrCmdVal[8]={9};{0}CurrCmdVal[9]={10};{0}CurrCmdVal[10]={11};{0}CurrCmdVal[11]={12};"
                            + "{0}CurrCmdVal[12]={13};{0}CurrCmdVal[13]={14};{0}CurrCmdVal[14]={15};{0}CurrCmdVal[15]={16};{0}CurrCmdVal[16]={17};"
                            + "{0}CurrCmdVal[17]={18};{0}CurrCmdVal[18]={19};{0}CurrCmdVal[19]={20};{0}CurrCmdVal[20]={21};" });

            // Speed Change
            list.Add(CommandList.SetSlowApproach, new Command
            {
                Type = MessageType.MultiVariable,
                Value = "{0}SpeedChgPos={1};{0}SpeedChgDir={2};{0}SpeedChgNew={3};{0}SpeedChgOn={4};"
            });

            //  Force

            list.Add(CommandList.GetForceStattus, new Command { Type = MessageType.MultiVariable, Value = "{0}ForceRef;{0}Force;{0}ForceErr;" });
            // Writes five force loop values, ForceGain through ForceVelFFW, from {1} to {5}.
            list.Add(CommandList.SetForceTunePID, new Command
            {
                Type = MessageType.MultiVariable,
                Value = "{0}ForceGain={1};{0}ForceKi={2};{0}ForceKd={3};{0}ForceFFW={4};{0}ForceVelFFW={5};"
            });
            // Writes ForceRefFilt, MaxForceErr, MaxForceErrOL and ForceRefFOn from {1} to {4}. All
            // four appear in the combined force/current query.
            list.Add(CommandList.SetForceRefFilt, new Command { Type = MessageType.MultiVariable, Value = "{0}ForceRefFilt={1};{0}MaxForceErr={2};{0}MaxForceErrOL={3};{0}ForceRefFOn={4};" });
            // Force Mode SW Trigger Source
            list.Add(CommandList.SetForceModeSWTrigSrc, new Command { Type = MessageType.MultiVariable, Value = "{0}ForcePosErrTh={1};{0}ForceAInTh={2};" });
            // force command slope
            list.Add(CommandList.SetForceCmdSource, new Command
            {
                Type = MessageType.ProtocolCommand,
                Value = "{0}ForceCmdSrc={1}"
            });
            // Mirrors SetCurrCmdSlope for ForceCmdSlope: twenty slots from {2} to {21}, with {1}
            // not referenced.
            list.Add(CommandList.SetForceCmdSlope, new Command(){Type = MessageType.MultiVariable, Value = "{0}ForceCmdSlope[1]={2};"
                + "{0}ForceCmdSlope[2]={3};{0}ForceCmdSlope[3]={4};{0}ForceCmdSlope[4]={5};{0}ForceCmdSlope[5]={6};{0}ForceCmdSlope[6]={7};"
                + "{0}ForceCmdSlope[7]={8};{0}ForceCmdSlope[8]={9};{0}ForceCmdSlope[9]={10};{0}ForceCmdSlope[10]={11};{0}ForceCmdSlope[11]={12};"
                + "{0}ForceCmdSlope[12]={13};{0}ForceCmdSlope[13]={14};{0}ForceCmdSlope[14]={15};{0}ForceCmdSlope[15]={16};{0}ForceCmdSlope[16]={17};"
                + "{0}ForceCmdSlope[17]={18};{0}ForceCmdSlope[18]={19};{0}ForceCmdSlope[19]={20};{0}ForceCmdSlope[20]={21};" });
            // Mirrors SetCurrCmdHTime for ForceCmdHTime, filled from {2} to {21}.
            list.Add(CommandList.SetForceCmdHTime, new Command(){Type = MessageType.MultiVariable, Value = "{0}ForceCmdHTime[1]={2};"
                + "{0}ForceCmdHTime[2]={3};{0}ForceCmdHTime[3]={4};{0}ForceCmdHTime[4]={5};{0}ForceCmdHTime[5]={6};{0}ForceCmdHTime[6]={7};"
                + "{0}ForceCmdHTime[7]={8};{0}ForceCmdHTime[8]={9};{0}ForceCmdHTime[9]={10};{0}ForceCmdHTime[10]={11};{0}ForceCmdHTime[11]={12};"
                + "{0}ForceCmdHTime[12]={13};{0}ForceCmdHTime[13]={14};{0}ForceCmdHTime[14]={15};{0}ForceCmdHTime[15]={16};{0}ForceCmdHTime[16]={17};"
                + "{0}ForceCmdHTime[17]={18};{0}ForceCmdHTime[18]={19};{0}ForceCmdHTime[19]={20};{0}ForceCmdHTime[20]={21};" });
            // Mirrors SetCurrCmdVal for ForceCmdVal, filled from {2} to {21}.
            list.Add(CommandList.SetForceCmdVal, new Command(){Type = MessageType.MultiVariable, Value = "{0}ForceCmdVal[1]={2};"
                            + "{0}ForceCmdVal[2]={3};{0}ForceCmdVal[3]={4};{0}ForceCmdVal[4]={5};{0}ForceCmdVal[5]={6};{0}ForceCmdVal[6]={7};"
                            + "{0}ForceCmdVal[7]={8};{0}ForceCmdVal[8]={9};{0}ForceCmdVal[9]={10};{0}ForceCmdVal[10]={11};{0}ForceCmdVal[11]={12};"
                            + "{0}ForceCmdVal[12]={13};{0}ForceCmdVal[13]={14};{0}ForceCmdVal[14]={15};{0}ForceCmdVal[15]={16};{0}ForceCmdVal[16]={17};"
                            + "{0}ForceCmdVal[17]={18};{0}ForceCmdVal[18]={19};{0}ForceCmdVal[19]={20};{0}ForceCmdVal[20]={21};" });

            // Slow Logger

            list.Add(CommandList.SetSlowLoggerMode_Gap, new Command { Type = MessageType.MultiVariable, Value = "{0}LoggerFullMod={1};{0}LoggerGap={2};" });
            // LoggerOn takes its value from {1}. The mode-and-gap entry just above writes
            // LoggerFullMod and LoggerGap together.
            list.Add(CommandList.SetSlowLoggerOnOff, new Command { Type = MessageType.ProtocolCommand, Value = "{0}LoggerOn={1}" });
            // The parameter index is in {1} and the value in {2}.
            list.Add(CommandList.SetSlowLoggerParams, new Command { Type = MessageType.ProtocolCommand, Value = "{0}LoggerParams[{1}]={2}" });
            list.Add(CommandList.SetSlowLoggerUpLoad, new Command { Type = MessageType.ProtocolCommand, Value = "{0}LoggerUpload" });
            // The bracketed index comes from {1}, and no value is assigned.
            list.Add(CommandList.GetSlowLoggerStatus, new Command { Type = MessageType.ProtocolCommand, Value = "{0}LoggerStatus[{1}]" });

            // spline mode

            list.Add(CommandList.SetSplineBufferTableTime_Position, new Command { Type = MessageType.MultiVariable,
                Value = "{0}BuffTime[{1}]={2};{0}BuffPos[{1}]={3};"
        });
            // The buffer-table entry above writes BuffTime and BuffPos at the same index {1}, so
            // one call sets one time/position pair. This entry writes BuffSplineMod, BuffEdgeMode,
            // both BuffSlopes slots and BuffCycles from {1} to {5}.
            list.Add(CommandList.SetSplineModeEdgeModeSlopesCycleNum, new Command
            {
                Type = MessageType.MultiVariable,
                Value = "{0}BuffSplineMod={1};{0}BuffEdgeMode={2};{0}BuffSlopes[1]={3};{0}BuffSlopes[2]={4};{0}BuffCycles={5};"
            });
            // BuffCalc and BuffStatus on the next line both take the bracketed index from {1} and
            // assign nothing.
            list.Add(CommandList.CalculateSplineInternalBuffer, new Command{Type = MessageType.ProtocolCommand, Value = "{0}BuffCalc[{1}]" });
            list.Add(CommandList.GetSplineStatus, new Command { Type = MessageType.ProtocolCommand, Value = "{0}BuffStatus[{1}]" });

            // Current/Force

            list.Add(CommandList.GetAlllSettingsAxisForceCurrent, new Command(){Type = MessageType.MultiVariable, Value = "{0}OperationMode;{0}PosPosFlag;"
                +"{0}PosPosTh;{0}CurrGain;{0}CurrKi;{0}CurrRef;{0}MotorCurr;{0}CurrPosErrTh;{0}CurrCurrTh;{0}CurrCurrThDir;{0}CurrAInTh;"
                +"{0}CurrCmdSrc;{0}SpeedChgOn;{0}SpeedChgPos;{0}SpeedChgDir;{0}SpeedChgNew;{0}ForceRef;{0}Force;{0}ForceErr;{0}ForceGain;"
                +"{0}ForceKi;{0}ForceKd;{0}ForceFFW;{0}ForceVelFFW;{0}ForceRefFOn;{0}ForceRefFilt;{0}MaxForceErr;{0}MaxForceErrOL;"
                +"{0}ForcePosErrTh;{0}ForceAInTh;{0}ForceCmdSrc;{0}ModeSwitchPos[1];{0}ModeSwitchPos[2];"});


            // Vector Argument Set and Gets

            list.Add(CommandList.GetVecAbsTrgt, new Command { Type = MessageType.ProtocolCommand, Value = "{0}VecAbsTrgt" });
            // Vector entries pair a bare read with a ={1} write of the same name. VecAbsTrgt,
            // VecdPosRef, VecMotionStat and VecPosRef are exceptions that have only a Get entry
            // here.
            list.Add(CommandList.GetVecAccel  , new Command { Type = MessageType.ProtocolCommand, Value = "{0}VecAccel" });
            list.Add(CommandList.SetVecAccel  , new Command { Type = MessageType.ProtocolCommand, Value = "{0}VecAccel={1}" });
            list.Add(CommandList.GetVecArcCenter, new Command { Type = MessageType.ProtocolCommand, Value = "{0}VecArcCenter" });
            list.Add(CommandList.SetVecArcCenter, new Command { Type = MessageType.ProtocolCommand, Value = "{0}VecArcCenter={1}" });
            list.Add(CommandList.GetVecArcDir   , new Command { Type = MessageType.ProtocolCommand, Value = "{0}VecArcDir" });
            list.Add(CommandList.SetVecArcDir   , new Command { Type = MessageType.ProtocolCommand, Value = "{0}VecArcDir={1}" });
            list.Add(CommandList.GetVecDecel    , new Command { Type = MessageType.ProtocolCommand, Value = "{0}VecDecel" });
            list.Add(CommandList.SetVecDecel    , new Command { Type = MessageType.ProtocolCommand, Value = "{0}VecDecel={1}" });
            list.Add(CommandList.GetVecdPosRef  , new Command { Type = MessageType.ProtocolCommand, Value = "{0}VecdPosRef" });
            list.Add(CommandList.GetVecEmrgDec  , new Command { Type = MessageType.ProtocolCommand, Value = "{0}VecEmrgDec" });
            list.Add(CommandList.SetVecEmrgDec  , new Command { Type = MessageType.ProtocolCommand, Value = "{0}VecEmrgDec={1}" });
            list.Add(CommandList.GetVecEncRatio , new Command { Type = MessageType.ProtocolCommand, Value = "{0}VecEncRatio" });
            list.Add(CommandList.SetVecEncRatio , new Command { Type = MessageType.ProtocolCommand, Value = "{0}VecEncRatio={1}" });
            list.Add(CommandList.GetVecJerk     , new Command { Type = MessageType.ProtocolCommand, Value = "{0}VecJerk" });
            list.Add(CommandList.SetVecJerk     , new Command { Type = MessageType.ProtocolCommand, Value = "{0}VecJerk={1}" });
            list.Add(CommandList.GetVecMemberAxes, new Command { Type = MessageType.ProtocolCommand, Value = "{0}VecMemberAxes" });
            list.Add(CommandList.SetVecMemberAxes, new Command { Type = MessageType.ProtocolCommand, Value = "{0}VecMemberAxes={1}" });
            list.Add(CommandList.GetVecMotionStat, new Command { Type = MessageType.ProtocolCommand, Value = "{0}VecMotionStat" });
            list.Add(CommandList.GetVecPause    , new Command { Type = MessageType.ProtocolCommand, Value = "{0}VecPause" });
            list.Add(CommandList.SetVecPause    , new Command { Type = MessageType.ProtocolCommand, Value = "{0}VecPause={1}" });
            list.Add(CommandList.GetVecPosRef   , new Command { Type = MessageType.ProtocolCommand, Value = "{0}VecPosRef" });
            list.Add(CommandList.GetVecSpeed    , new Command { Type = MessageType.ProtocolCommand, Value = "{0}VecSpeed" });
            list.Add(CommandList.SetVecSpeed    , new Command { Type = MessageType.ProtocolCommand, Value = "{0}VecSpeed={1}" });
            list.Add(CommandList.GetVecType     , new Command { Type = MessageType.ProtocolCommand, Value = "{0}VecType" });
            list.Add(CommandList.SetVecType     , new Command { Type = MessageType.ProtocolCommand, Value = "{0}VecType={1}" });

            // The prefix for the seven vector settings is {1}, not {0}, and their values are {2}
            // to {8}. Absolute targets for axes A to H follow with hard-coded letters, from {9} to
            // {16}, each followed by a zeroed RelTrgt; for example, {9}=100 gives
            // "AAbsTrgt=100;ARelTrgt=0;". The highest placeholder is {16}, so seventeen arguments
            // are needed.
            list.Add(CommandList.SetVecLinearParam, new Command { Type = MessageType.MultiVariable,
                Value = "{1}VecType={2};{1}VecSpeed={3};{1}VecAccel={4};{1}VecDecel={5};{1}VecJerk={6};{1}VecEmrgDec={7};" +
                        "{1}VecMemberAxes={8};AAbsTrgt={9};ARelTrgt=0;BAbsTrgt={10};BRelTrgt=0;CAbsTrgt={11};CRelTrgt=0;" +
                        "DAbsTrgt={12};DRelTrgt=0;EAbsTrgt={13};ERelTrgt=0;FAbsTrgt={14};FRelTrgt=0;GAbsTrgt={15};GRelTrgt=0;" +
                        "HAbsTrgt={16};HRelTrgt=0;" });
            // Writes the same seven vector settings as SetVecLinearParam, but with the prefix in
            // {0} and values in {1} to {7}, and no targets. An argument array built for one is
            // shifted by one position for the other.
            list.Add(CommandList.SetVecLinearMotionAbsParam, new Command { Type = MessageType.MultiVariable,
                Value = "{0}VecType={1};{0}VecSpeed={2};{0}VecAccel={3};{0}VecDecel={4};{0}VecJerk={5};{0}VecEmrgDec={6};" +
                        "{0}VecMemberAxes={7};" });
            // Writes only the five motion profile values from {1} to {5} and leaves VecType and
            // VecMemberAxes untouched.
            list.Add(CommandList.SetVecMotionProfile, new Command { Type = MessageType.MultiVariable,
                Value = "{0}VecSpeed={1};{0}VecAccel={2};{0}VecDecel={3};{0}VecJerk={4};{0}VecEmrgDec={5}; " });
            // Text identical to the first part of SetVecLinearParam, with the prefix in {1} and
            // values in {2} to {8}. An argument array built for SetVecLinearParam fills it
            // correctly, because String.Format ignores the extra target arguments.
            list.Add(CommandList.SetVecLinearMotionParam, new Command { Type = MessageType.MultiVariable,
                Value = "{1}VecType={2};{1}VecSpeed={3};{1}VecAccel={4};{1}VecDecel={5};{1}VecJerk={6};{1}VecEmrgDec={7};" +
                        "{1}VecMemberAxes={8};" });
            // Sets one axis target with its prefix in {1}: {1}="B" and {2}=250 give
            // "BAbsTrgt=250;BRelTrgt=0;".
            list.Add(CommandList.SetVecLinearTrgt, new Command { Type = MessageType.MultiVariable, Value = "{1}AbsTrgt={2};{1}RelTrgt=0;" });
            // Uses two prefixes and no {0}. The vector settings, VecArcDir ({10}), VecNumCircles
            // ({11}), and a target and arc center ({12}, {13}) go under {1}. A second target and
            // arc center ({14}, {15}) go under {2}. The highest placeholder is {15}, so sixteen
            // arguments are required.
            list.Add(CommandList.SetVecArcParam, new Command
            {
                Type = MessageType.MultiVariable, Value = "{1}VecType={3};{1}VecSpeed={4};{1}VecAccel={5};{1}VecDecel={6};" +
                        "{1}VecJerk={7};{1}VecEmrgDec={8};{1}VecMemberAxes={9};{1}VecArcDir={10};{1}VecNumCircles={11};" +
                        "{1}AbsTrgt={12};{1}VecArcCenter={13};" +
                        "{2}AbsTrgt={14};{2}VecArcCenter={15};"
            });

        
		}
	}
	#endregion

}
