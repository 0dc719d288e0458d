/*
 * Loads lists of controller addresses, controller types and axis numbers from an XML file,
 * connects each listed motion controller through the RalleRio classes, and registers its axes, I/O
 * modules and axis groups in static dictionaries keyed by axis number. The calls must come in
 * order: AG_AddController, then AG_Connect. After that, the motion, parameter, status and CNC
 * methods find their target by looking the axis up in those dictionaries. They then either call
 * the RalleRio interface or send a text command to the owning controller, chosen by type name and
 * slot. All lists, arrays and counters are static and shared by every MiriLix instance, while
 * configLoaded belongs to each instance. Results are integer codes whose meaning differs from
 * method to method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;


namespace MiriLix
{
    /// <summary>
    /// MiriLix控制類
    /// </summary>
    public class MiriLix
    {
        /// <summary>
        /// 標誌加載XML文件是否成功
        /// </summary>
        bool configLoaded = false;

        /// <summary>
        /// 對象列表
        /// </summary>
        static RalleRio.AGC300[] mAGC300 = new RalleRio.AGC300[16];
        /// <summary>
        /// Each controller type has its own array of 16 slots. A controller goes into the slot
        /// given by its type's counter (AGC300_num and the others) at connect time. Once 16 of one
        /// type have connected, the next attempt of that type indexes past the end and throws
        /// IndexOutOfRangeException.
        /// </summary>
        static RalleRio.AGC301[] mAGC301 = new RalleRio.AGC301[16];
        static RalleRio.AGD155[] mAGD155 = new RalleRio.AGD155[16];
        static RalleRio.AGM400[] mAGM400 = new RalleRio.AGM400[16];
        static RalleRio.AGM800[] mAGM800 = new RalleRio.AGM800[16];

        /// <summary>
        /// 標誌連接是否成功列表
        /// </summary>
        static bool[] AGC300_Connected = new bool[16];
        /// <summary>
        /// One flag per slot of the matching array. AG_Connect sets it to true when the controller
        /// in that slot connects, and AG_DisConnect sets it to false when that slot disconnects
        /// successfully.
        /// </summary>
        static bool[] AGC301_Connected = new bool[16];
        static bool[] AGD155_Connected = new bool[16];
        static bool[] AGM400_Connected = new bool[16];
        static bool[] AGM800_Connected = new bool[16];

        /// <summary>
        /// 註冊軸列表
        /// </summary>
        static System.Collections.Generic.Dictionary<AxisNumber, RalleRio.ISingleAxis> Axis_List = new System.Collections.Generic.Dictionary<AxisNumber, RalleRio.ISingleAxis>();
        /// <summary>
        /// AGC300, AGC301 and AGD155 register a single I/O module under their first axis number
        /// only. AGM400 and AGM800 register one module per axis (IO_A, IO_B, and so on), each under
        /// that axis's number.
        /// </summary>
        static System.Collections.Generic.Dictionary<AxisNumber, RalleRio.IIOModule> IO_List = new System.Collections.Generic.Dictionary<AxisNumber, RalleRio.IIOModule>();
        /// <summary>
        /// Filled only under the first axis of AGC300, AGC301, AGM400 and AGM800 controllers.
        /// AGD155 adds no group, so every CNC method returns 0 for an AGD155 axis and for any axis
        /// other than a controller's first.
        /// </summary>
        static System.Collections.Generic.Dictionary<AxisNumber, RalleRio.IGroupAxis> Group_List = new System.Collections.Generic.Dictionary<AxisNumber, RalleRio.IGroupAxis>();

        /// <summary>
        /// Maps each registered axis to the type name of its controller. The Jerk, RptWait,
        /// ClearErr, syn and step-mode code compares this string to pick which typed array holds
        /// the controller.
        /// </summary>
        static System.Collections.Generic.Dictionary<AxisNumber, string> Controller_List = new System.Collections.Generic.Dictionary<AxisNumber, string>();
        /// <summary>
        /// Slot of the owning controller inside its type's array. For example, the second AGM400
        /// that connects successfully gets slot 1, and all four of its axes map to 1.
        /// </summary>
        static System.Collections.Generic.Dictionary<AxisNumber, int> Controller_Index = new System.Collections.Generic.Dictionary<AxisNumber, int>();

        /// <summary>
        /// Letters are assigned in order A, B, C and so on within each controller, so the first
        /// listed axis of every controller is always "A".
        /// </summary>
        static System.Collections.Generic.Dictionary<AxisNumber, string> axisLetter = new System.Collections.Generic.Dictionary<AxisNumber, string>();


        /// <summary>
        /// Keyed by the 1-based position of the controller in the XML file. AG_IsConnect uses it to
        /// reach a controller's type and slot through the axis-keyed dictionaries.
        /// </summary>
        static System.Collections.Generic.Dictionary<int, AxisNumber> controllerFirstAxis = new System.Collections.Generic.Dictionary<int, AxisNumber>();
        /// <summary>
        /// Holds the full list of axis numbers per controller position. The array length follows
        /// the type: 3 for AGC300 and AGC301, 1 for AGD155, 4 for AGM400 and 8 for AGM800.
        /// </summary>
        static System.Collections.Generic.Dictionary<int, int[]> controllerAxes = new System.Collections.Generic.Dictionary<int, int[]>();

        /// <summary>
        /// 用於運動控制器的物理地址
        /// </summary>
        static System.Collections.Generic.List<string> address = new System.Collections.Generic.List<string>();

        /// <summary>
        /// 用於運動控制器的類型，看是AGC300還是AGM400
        /// </summary>
        static System.Collections.Generic.List<string> type = new System.Collections.Generic.List<string>();

        /// <summary>
        /// 用於運動軸的物理地址枚舉
        /// </summary>
        static System.Collections.Generic.List<int> index = new System.Collections.Generic.List<int>();

        /// <summary>
        /// number holds how many comma-separated entries each Axis child had, one value per
        /// controller. AG_Connect sums these to find where each controller's axes start in index.
        /// index is the flat list of all axis numbers in file order, and its positions are the bit
        /// numbers used by getbit and AG_Stop.
        /// </summary>
        static System.Collections.Generic.List<int> number = new System.Collections.Generic.List<int>();

        /// <summary>
        /// AGC300的個數
        /// </summary>
        private static int AGC300_num = 0;

        /// <summary>
        /// AGC301的個數
        /// </summary>
        private static int AGC301_num = 0;

        /// <summary>
        /// AGD155的個數
        /// </summary>
        private static int AGD155_num = 0;

        /// <summary>
        /// AGM400的個數
        /// </summary>
        private static int AGM400_num = 0;

        /// <summary>
        /// AGM800的個數
        /// </summary>
        private static int AGM800_num = 0;


        /// <summary>
        /// 加載xml配置文件
        /// </summary>
        /// <returns></returns>
        public int AG_AddController(string path)
        {
            // Resets the flag and the four parsed lists so that loading again replaces the
            // previous configuration instead of appending to it. The dictionaries filled by
            // AG_Connect are not touched here.
            configLoaded = false;
            address.Clear();
            type.Clear();
            index.Clear();
            number.Clear();

            XmlDocument axisConfig = new XmlDocument();
            // With no resolver, XmlDocument does not fetch external DTDs or entities referenced by
            // the file.
            axisConfig.XmlResolver = null;

            // A missing file or malformed XML makes Load throw. That exception leaves this method
            // instead of becoming a return code, and configLoaded stays false.
            axisConfig.Load(path);
            XmlNode root = axisConfig.DocumentElement;
            // The root element must have IP, Controller and Axis children. If one is missing,
            // SelectSingleNode returns null and the ChildNodes access below throws
            // NullReferenceException.
            XmlNode IP = root.SelectSingleNode("IP");
            XmlNode controller = root.SelectSingleNode("Controller");
            XmlNode axis = root.SelectSingleNode("Axis");

            XmlNodeList IP_list = IP.ChildNodes;
            XmlNodeList controller_list = controller.ChildNodes;
            XmlNodeList axis_list = axis.ChildNodes;

            // Each IP child is one controller address. Position i here pairs with type[i] and with
            // the i-th Axis child. The cast to XmlElement throws if a child is a comment or text
            // node.
            foreach (XmlNode xn in IP_list)
            {
                XmlElement xe = (XmlElement)xn;
                address.Add(xe.InnerText);
            }

            foreach (XmlNode xn in controller_list)
            {
                XmlElement xe = (XmlElement)xn;
                type.Add(xe.InnerText);
            }

            // Each Axis child lists one controller's axis numbers, for example "1,2,3". That adds
            // 3 to number and 1, 2 and 3 to index.
            foreach (XmlNode xn in axis_list)
            {
                XmlElement xe = (XmlElement)xn;
                // Split always returns at least one entry, so an empty element yields [""], which
                // fails to parse and gives 1. int.TryParse accepts surrounding spaces, so "1, 2"
                // parses as 1 and 2.
                string[] strs = xn.InnerText.Split(',');
                number.Add(strs.Length);

                for (int i = 0; i < strs.Length; i++)
                {
                    // The first entry that is not an integer ends the load with 1. configLoaded
                    // stays false and the lists keep whatever was added before it.
                    if (int.TryParse(strs[i], out int axisNumber))
                    {
                        index.Add(axisNumber);
                    }
                    else
                        return 1;
                }
            }

            // Only the three counts are compared. For example, two IP entries, two Controller
            // entries and one Axis entry return 2. Whether each Axis entry has enough numbers for
            // its controller type is not checked here.
            if (((address.Count == type.Count) && (type.Count == number.Count)))
            {
                configLoaded = true;
                return 0;
            }
            else
                return 2;
        }

        /// <summary>
        /// 連接控制器
        /// </summary>
        /// <returns>
        /// 0：連接成功，1：連接失敗，返回不能連接的控制器號，2：XML文件沒有加載
        /// </returns>
        public int AG_Connect(out System.Collections.Generic.List<int> failure)
        {
            // failure collects the 1-based file positions of controllers that failed to connect or
            // whose type is not one of the five names.
            failure = new System.Collections.Generic.List<int>();
            bool flag = false;
            // Without a successful AG_AddController on this instance, the method returns 2 and
            // failure is empty.
            if (configLoaded == true)
            {
                // Controllers are handled in file order, and i + 1 is the controller number that
                // controllerFirstAxis, controllerAxes and failure use.
                for (int i = 0; i < address.Count; i++)
                {
                    // count is 1 plus the number of axis entries of all earlier controllers, so
                    // index[count - 1] is this controller's first axis. Example: with number = {3,
                    // 4} and i = 1, count is 4 and the first axis is index[3].
                    int count = 1;
                    for (int j = 0; j < i; j++)
                    {
                        count += number[j];
                    }
                    // The type text must match one of the case labels exactly, including case and
                    // without surrounding spaces. Anything else falls to default.
                    switch (type[i])
                    {
                        case "AGC300":
                            // A new object goes into the next free slot of its type. The counter
                            // only advances on success, so the slot of a controller that failed is
                            // reused by the next controller of that type.
                            mAGC300[AGC300_num] = new RalleRio.AGC300();
                            //xml已經在前面加載並且判斷了，這裡就在進行簡單的判斷就可以了
                            flag=mAGC300[AGC300_num].Connect(address[i]);
                            // controllerFirstAxis and controllerAxes are filled even when Connect
                            // fails. They are set by controller number, so a retry after a failed
                            // connect replaces the entries instead of adding them twice.
                            controllerFirstAxis[i + 1] = (AxisNumber)index[count -1];
                            // Axis entries are read by a fixed count per type. If the file lists
                            // fewer than three for an AGC300, the index access throws
                            // ArgumentOutOfRangeException. Extra entries are skipped, and because
                            // count is built from number, later controllers still start at the
                            // right place.
                            controllerAxes[i + 1] = new int[3] { index[count - 1], index[count], index[count + 1] };
                            if (flag)
                            {
                                // Dictionary.Add throws ArgumentException if an axis number is
                                // already registered. That happens with a duplicate axis number in
                                // the file, or when AG_Connect runs again without AG_DisConnect,
                                // because it reconnects every listed controller. Entries added
                                // before the throw stay.
                                Axis_List.Add((AxisNumber)index[count - 1], mAGC300[AGC300_num].A);
                                Axis_List.Add((AxisNumber)index[count], mAGC300[AGC300_num].B);
                                Axis_List.Add((AxisNumber)index[count + 1], mAGC300[AGC300_num].C);
                                // The I/O module and group are stored only under the first axis.
                                // The CNC methods and AG_CncWriteDout must therefore be called
                                // with that axis number.
                                IO_List.Add((AxisNumber)index[count - 1], mAGC300[AGC300_num].IO);
                                Group_List.Add((AxisNumber)index[count-1], mAGC300[AGC300_num].Group);
                                Controller_List.Add((AxisNumber)index[count - 1], "AGC300");
                                Controller_List.Add((AxisNumber)index[count], "AGC300");
                                Controller_List.Add((AxisNumber)index[count + 1], "AGC300");
                                Controller_Index.Add((AxisNumber)index[count - 1], AGC300_num);
                                Controller_Index.Add((AxisNumber)index[count], AGC300_num);
                                Controller_Index.Add((AxisNumber)index[count + 1], AGC300_num);
                                // axisLetter stores the letter the controller uses for the axis. It
                                // becomes the prefix of command strings such as "BJerk".
                                axisLetter.Add((AxisNumber)index[count - 1], "A");
                                axisLetter.Add((AxisNumber)index[count], "B");
                                axisLetter.Add((AxisNumber)index[count + 1], "C");

                                // Reached only inside the success branch, so the slot is always
                                // marked true here.
                                AGC300_Connected[AGC300_num] = flag;
                                AGC300_num++;
                            }
                            else
                                failure.Add(i + 1);
                            

                            break;

                        case "AGC301":
                            // Registers the controller exactly as the AGC300 case does, with the
                            // same three-axis layout, using the AGC301 array, counter and type
                            // name.
                            mAGC301[AGC301_num] = new RalleRio.AGC301();
                            //xml已經在前面加載並且判斷了，這裡就在進行簡單的判斷就可以了
                            flag=mAGC301[AGC301_num].Connect(address[i]);
                            controllerFirstAxis[i + 1] = (AxisNumber)index[count -1 ];
                            controllerAxes[i + 1] = new int[3] { index[count - 1], index[count], index[count + 1] };
                            if (flag)
                            {

                                Axis_List.Add((AxisNumber)index[count - 1], mAGC301[AGC301_num].A);
                                Axis_List.Add((AxisNumber)index[count], mAGC301[AGC301_num].B);
                                Axis_List.Add((AxisNumber)index[count + 1], mAGC301[AGC301_num].C);
                                IO_List.Add((AxisNumber)index[count - 1], mAGC301[AGC301_num].IO);
                                Group_List.Add((AxisNumber)index[count - 1], mAGC301[AGC301_num].Group);
                                Controller_List.Add((AxisNumber)index[count - 1], "AGC301");
                                Controller_List.Add((AxisNumber)index[count], "AGC301");
                                Controller_List.Add((AxisNumber)index[count + 1], "AGC301");
                                Controller_Index.Add((AxisNumber)index[count - 1], AGC301_num);
                                Controller_Index.Add((AxisNumber)index[count], AGC301_num);
                                Controller_Index.Add((AxisNumber)index[count + 1], AGC301_num);
                                axisLetter.Add((AxisNumber)index[count - 1], "A");
                                axisLetter.Add((AxisNumber)index[count], "B");
                                axisLetter.Add((AxisNumber)index[count + 1], "C");

                                AGC301_Connected[AGC301_num] = flag;
                                AGC301_num++;
                            }
                            else
                                failure.Add(i + 1);
                            break;

                        case "AGD155":
                            // AGD155 has a single axis A and one I/O module, and it registers no
                            // group.
                            mAGD155[AGD155_num] = new RalleRio.AGD155();
                            //xml已經在前面加載並且判斷了，這裡就在進行簡單的判斷就可以了
                            flag = mAGD155[AGD155_num].Connect(address[i]);
                            controllerFirstAxis[i + 1] = (AxisNumber)index[count - 1];
                            // Only one axis entry is read. Any further entries in this
                            // controller's Axis element are skipped, and count for later
                            // controllers still accounts for them.
                            controllerAxes[i + 1] = new int[1] { index[count - 1]};
                            if (flag)
                            {
                                Axis_List.Add((AxisNumber)index[count - 1], mAGD155[AGD155_num].A);
                                IO_List.Add((AxisNumber)index[count -1], mAGD155[AGD155_num].IO);
                                Controller_List.Add((AxisNumber)index[count - 1], "AGD155");
                                Controller_Index.Add((AxisNumber)index[count - 1], AGD155_num);
                                axisLetter.Add((AxisNumber)index[count - 1], "A");

                                AGD155_Connected[AGD155_num] = flag;
                                AGD155_num++;
                            }
                            else
                                failure.Add(i + 1);
                            break;

                        case "AGM400":
                            // AGM400 has four axes, A to D, each with its own I/O module, and one
                            // group under the first axis.
                            mAGM400[AGM400_num] = new RalleRio.AGM400();
                            //xml已經在前面加載並且判斷了，這裡就在進行簡單的判斷就可以了
                            flag = mAGM400[AGM400_num].Connect(address[i]);
                            controllerFirstAxis[i + 1] = (AxisNumber)index[count - 1];
                            // Reads index[count - 1] to index[count + 2], so the Axis element
                            // needs at least four numbers.
                            controllerAxes[i + 1] = new int[4] { index[count - 1], index[count], index[count+1] ,index[count+2]};
                            if (flag)
                            {

                                Axis_List.Add((AxisNumber)index[count - 1], mAGM400[AGM400_num].A);
                                Axis_List.Add((AxisNumber)index[count], mAGM400[AGM400_num].B);
                                Axis_List.Add((AxisNumber)index[count + 1], mAGM400[AGM400_num].C);
                                Axis_List.Add((AxisNumber)index[count + 2], mAGM400[AGM400_num].D);
                                IO_List.Add((AxisNumber)index[count - 1], mAGM400[AGM400_num].IO_A);
                                IO_List.Add((AxisNumber)index[count], mAGM400[AGM400_num].IO_B);
                                IO_List.Add((AxisNumber)index[count + 1], mAGM400[AGM400_num].IO_C);
                                IO_List.Add((AxisNumber)index[count + 2], mAGM400[AGM400_num].IO_D);
                                Group_List.Add((AxisNumber)index[count - 1], mAGM400[AGM400_num].Group);
                                Controller_List.Add((AxisNumber)index[count - 1], "AGM400");
                                Controller_List.Add((AxisNumber)index[count], "AGM400");
                                Controller_List.Add((AxisNumber)index[count + 1], "AGM400");
                                Controller_List.Add((AxisNumber)index[count + 2], "AGM400");
                                Controller_Index.Add((AxisNumber)index[count - 1], AGM400_num);
                                Controller_Index.Add((AxisNumber)index[count], AGM400_num);
                                Controller_Index.Add((AxisNumber)index[count + 1], AGM400_num);
                                Controller_Index.Add((AxisNumber)index[count + 2], AGM400_num);
                                axisLetter.Add((AxisNumber)index[count - 1], "A");
                                axisLetter.Add((AxisNumber)index[count], "B");
                                axisLetter.Add((AxisNumber)index[count + 1], "C");
                                axisLetter.Add((AxisNumber)index[count + 2], "D");

                                AGM400_Connected[AGM400_num] = flag;
                                AGM400_num++;
                            }
                            else
                                failure.Add(i + 1);
                            break;

                        case "AGM800":
                            // AGM800 has eight axes, A to H, each with its own I/O module, and one
                            // group under the first axis.
                            mAGM800[AGM800_num] = new RalleRio.AGM800();
                            //xml已經在前面加載並且判斷了，這裡就在進行簡單的判斷就可以了
                            flag = mAGM800[AGM800_num].Connect(address[i]);
                            controllerFirstAxis[i + 1] = (AxisNumber)index[count - 1];
                            // Reads eight consecutive entries, from index[count - 1] to
                            // index[count + 6].
                            controllerAxes[i + 1] = new int[8] { index[count - 1], index[count], index[count + 1], index[count + 2] ,
                                index[count + 3], index[count +4], index[count + 5], index[count + 6]};
                            if (flag)
                            {
                                Axis_List.Add((AxisNumber)index[count - 1], mAGM800[AGM800_num].A);
                                Axis_List.Add((AxisNumber)index[count], mAGM800[AGM800_num].B);
                                Axis_List.Add((AxisNumber)index[count + 1], mAGM800[AGM800_num].C);
                                Axis_List.Add((AxisNumber)index[count + 2], mAGM800[AGM800_num].D);
                                Axis_List.Add((AxisNumber)index[count + 3], mAGM800[AGM800_num].E);
                                Axis_List.Add((AxisNumber)index[count + 4], mAGM800[AGM800_num].F);
                                Axis_List.Add((AxisNumber)index[count + 5], mAGM800[AGM800_num].G);
                                Axis_List.Add((AxisNumber)index[count + 6], mAGM800[AGM800_num].H);
                                IO_List.Add((AxisNumber)index[count - 1], mAGM800[AGM800_num].IO_A);
                                IO_List.Add((AxisNumber)index[count], mAGM800[AGM800_num].IO_B);
                                IO_List.Add((AxisNumber)index[count + 1], mAGM800[AGM800_num].IO_C);
                                IO_List.Add((AxisNumber)index[count + 2], mAGM800[AGM800_num].IO_D);
                                IO_List.Add((AxisNumber)index[count + 3], mAGM800[AGM800_num].IO_E);
                                IO_List.Add((AxisNumber)index[count + 4], mAGM800[AGM800_num].IO_F);
                                IO_List.Add((AxisNumber)index[count + 5], mAGM800[AGM800_num].IO_G);
                                IO_List.Add((AxisNumber)index[count + 6], mAGM800[AGM800_num].IO_H);
                                Group_List.Add((AxisNumber)index[count-1], mAGM800[AGM800_num].Group);
                                Controller_List.Add((AxisNumber)index[count - 1], "AGM800");
                                Controller_List.Add((AxisNumber)index[count], "AGM800");
                                Controller_List.Add((AxisNumber)index[count + 1], "AGM800");
                                Controller_List.Add((AxisNumber)index[count + 2], "AGM800");
                                Controller_List.Add((AxisNumber)index[count + 3], "AGM800");
                                Controller_List.Add((AxisNumber)index[count + 4], "AGM800");
                                Controller_List.Add((AxisNumber)index[count + 5], "AGM800");
                                Controller_List.Add((AxisNumber)index[count + 6], "AGM800");
                                Controller_Index.Add((AxisNumber)index[count - 1], AGM800_num);
                                Controller_Index.Add((AxisNumber)index[count], AGM800_num);
                                Controller_Index.Add((AxisNumber)index[count + 1], AGM800_num);
                                Controller_Index.Add((AxisNumber)index[count + 2], AGM800_num);
                                Controller_Index.Add((AxisNumber)index[count + 3], AGM800_num);
                                Controller_Index.Add((AxisNumber)index[count + 4], AGM800_num);
                                Controller_Index.Add((AxisNumber)index[count + 5], AGM800_num);
                                Controller_Index.Add((AxisNumber)index[count + 6], AGM800_num);
                                axisLetter.Add((AxisNumber)index[count - 1], "A");
                                axisLetter.Add((AxisNumber)index[count], "B");
                                axisLetter.Add((AxisNumber)index[count + 1], "C");
                                axisLetter.Add((AxisNumber)index[count + 2], "D");
                                axisLetter.Add((AxisNumber)index[count + 3], "E");
                                axisLetter.Add((AxisNumber)index[count + 4], "F");
                                axisLetter.Add((AxisNumber)index[count + 5], "G");
                                axisLetter.Add((AxisNumber)index[count + 6], "H");

                                AGM800_Connected[AGM800_num] = flag;
                                AGM800_num++;
                            }
                            else
                                failure.Add(i + 1);
                            break;
                        // An unknown type creates no object and sets no controllerFirstAxis or
                        // controllerAxes entry. Later calls to AG_IsConnect or AG_AllAxisOn/Off
                        // with this controller number then throw KeyNotFoundException.
                        default:
                            
                            failure.Add(i + 1);
                            break;
                    }
                }
                // Returns 1 if any controller failed. Controllers that did connect stay registered
                // and can be used.
                if (failure.Count != 0)
                {
                    return 1;
                }

            }
            else
                return 2;

            // Reached only when the configuration is loaded and every controller connected.
            return 0;
        }

        /// <summary>
        /// 檢測控制器是否連接
        /// </summary>
        /// <param name="ControllerIndex"></param>
        /// <returns>
        /// 0：對應控制器已連接，1：控制器類型不存在，2：對應控制器未連接
        /// </returns>
        public int AG_IsConnect(int ControllerIndex)
        {
            bool flag = false;
            // ControllerIndex is the 1-based XML position. An unknown number throws
            // KeyNotFoundException from these lookups rather than returning a code. A controller
            // whose connect failed has no registered axes and is reported as not connected.
            if (!Controller_List.ContainsKey(controllerFirstAxis[ControllerIndex]))
                return 2;
            // The type string picks the array, and Controller_Index gives the slot. The result is
            // 0 only if the object's IsConnected property is true; otherwise the method falls
            // through to 2.
            if (Controller_List[controllerFirstAxis[ControllerIndex]] == "AGC300")
            {
                // The state is read from the controller object itself, not from the
                // AGC300_Connected array.
                flag = mAGC300[Controller_Index[controllerFirstAxis[ControllerIndex]]].IsConnected;
                if (flag == true)
                {
                    return 0;
                }
            }
            else if (Controller_List[controllerFirstAxis[ControllerIndex]] == "AGC301")
            {
                flag = mAGC301[Controller_Index[controllerFirstAxis[ControllerIndex]]].IsConnected;
                if (flag == true)
                {
                    return 0;
                }
            }
            else if (Controller_List[controllerFirstAxis[ControllerIndex]] == "AGD155")
            {
                flag = mAGD155[Controller_Index[controllerFirstAxis[ControllerIndex]]].IsConnected;
                if (flag == true)
                {
                    return 0;
                }
            }
            else if (Controller_List[controllerFirstAxis[ControllerIndex]] == "AGM400")
            {
                flag = mAGM400[Controller_Index[controllerFirstAxis[ControllerIndex]]].IsConnected;
                if (flag == true)
                {
                    return 0;
                }
            }
            else if (Controller_List[controllerFirstAxis[ControllerIndex]] == "AGM800")
            {
                flag = mAGM800[Controller_Index[controllerFirstAxis[ControllerIndex]]].IsConnected;
                if (flag == true)
                {
                    return 0;
                }
            }
            else
                return 1;
            return 2;
        }
        /// <summary>
        /// 斷開連接
        /// </summary>
        /// <param name="failure"></param>
        /// <returns>
        /// 0：成功，1：沒有已連接的控制器，2：失敗，返回斷開失敗控制器號
        /// </returns>
        public int AG_DisConnect(out System.Collections.Generic.List<int> failure)
        {
            // Every connected slot of every type is disconnected in turn. A failure is recorded as
            // i + 1 within its own type, not as the file position, so 1 could mean the first
            // AGC300 or the first AGM800.
            failure = new System.Collections.Generic.List<int>();

            bool flag = false;
            // A counter of zero means no controller of that type is connected, so the loop is
            // skipped.
            if (AGC300_num != 0)
            {
                for (int i = 0; i < AGC300_num; i++)
                {
                    flag = mAGC300[i].Disconnect();
                    if (flag == false)
                    {
                        failure.Add(i + 1);
                    }
                    else
                        AGC300_Connected[i] = false;
                }
            }

            if (AGC301_num != 0)
            {
                for (int i = 0; i < AGC301_num; i++)
                {
                    flag = mAGC301[i].Disconnect();
                    if (flag == false)
                    {
                        failure.Add(i + 1);
                    }
                    else
                        AGC301_Connected[i] = false;
                }
            }

            if (AGD155_num != 0)
            {
                for (int i = 0; i < AGD155_num; i++)
                {
                    flag = mAGD155[i].Disconnect();
                    if (flag == false)
                    {
                        failure.Add(i + 1);
                    }
                    else
                        AGD155_Connected[i] = false;
                }
            }

            if (AGM400_num != 0)
            {
                for (int i = 0; i < AGM400_num; i++)
                {
                    flag = mAGM400[i].Disconnect();
                    if (flag == false)
                    {
                        failure.Add(i + 1);
                    }
                    else
                        AGM400_Connected[i] = false;
                }
            }

            if (AGM800_num != 0)
            {
                for (int i = 0; i < AGM800_num; i++)
                {
                    flag = mAGM800[i].Disconnect();
                    if (flag == false)
                    {
                        failure.Add(i + 1);
                    }
                    else
                        AGM800_Connected[i] = false;
                }
            }
            // Only when every disconnect succeeded is any state cleared. On any failure the method
            // returns 2 and all dictionaries and counters stay as they were, including entries for
            // controllers that did disconnect.
            if (failure.Count == 0)
            {
                // With no controller connected at all, the method returns 1 and clears nothing, so
                // the loaded configuration stays usable by AG_Connect.
                if (AGC300_num != 0 || AGC301_num != 0 || AGD155_num != 0 || AGM400_num != 0 || AGM800_num != 0)
                {

                    // Empties every axis-keyed dictionary so that a later AG_Connect can Add the
                    // same axis numbers again without an ArgumentException.
                    Axis_List.Clear();
                    IO_List.Clear();
                    Group_List.Clear();
                    Controller_List.Clear();
                    Controller_Index.Clear();  
                    axisLetter.Clear();
                    controllerFirstAxis.Clear();
                    controllerAxes.Clear();
                    // The whole configuration is dropped, so AG_Connect gives 2 until the file
                    // is loaded again.
                    index.Clear();
                    number.Clear();
                    address.Clear();
                    type.Clear();
                    configLoaded = false;
                    // Counters return to zero so the next connect fills slots from 0. The old
                    // objects left in the arrays are overwritten then.
                    AGC300_num = 0;
                    AGC301_num = 0;
                    AGD155_num = 0;
                    AGM400_num = 0;
                    AGM800_num = 0;
                    return 0;
                }
                else
                {
                    return 1;

                }
            }
            else
                return 2;
        }


        /// <summary>
        /// Axis Off
        /// </summary>
        /// <param name="axis"></param>
        /// <returns>
        /// 0：成功
        /// 1：伺服OFF失敗
        /// 2：軸在控制器中不存在
        /// </returns>
        public int AG_AxisOff(AxisNumber axis)
        {
            // Returns 2 for any axis not in Axis_List, including axes of controllers that failed
            // to connect.
            if (Axis_List.ContainsKey(axis))
            {
                bool flag = (Axis_List[axis]).MotorOff();
                if (flag)
                {
                    return 0;
                }
                else
                    return 1;
            }
            else
                return 2;
        }

        /// <summary>
        /// Multiple Axis Off
        /// </summary>
        /// <param name="axis"></param>
        /// <returns>
        /// 0：成功
        /// 1：伺服OFF失敗
        /// 2：軸未存在
        /// </returns>
        public int AG_MultiAxisOff(System.Collections.Generic.List<AxisNumber> axis)
        {
            // i counts axes whose MotorOff succeeded, and k counts axis numbers that are not
            // registered. Registered axes are switched off even when others are unknown. Example:
            // {1, 2, 9} with 9 unknown switches off axes 1 and 2 and returns 2.
            int i = 0;
            int k = 0;
            for (int j = 0; j < axis.Count; j++)
            {
                if (Axis_List.ContainsKey(axis[j]))
                {
                    bool flag = Axis_List[axis[j]].MotorOff();
                    if (flag)
                    {
                        i++;
                    }
                }
                else
                {
                    k++;
                }
            }
            // Unknown axes take priority over MotorOff failures in the return code. An empty list
            // gives 0, and an axis listed twice is switched off and counted twice.
            if (k == 0)
            {
                if (i == axis.Count)
                {
                    return 0;
                }
                else
                    return 1;
            }
            else
                return 2;
        }

        /// <summary>
        /// Axis On
        /// </summary>
        /// <param name="axis"></param>
        /// <returns>
        /// 0：成功
        /// 1：伺服ON失敗
        /// 2：軸在控制器中不存在
        /// </returns>
        public int AG_AxisOn(AxisNumber axis)
        {
            // Returns 2 for an unregistered axis, 1 when MotorOn reports failure, and 0 otherwise.
            if (Axis_List.ContainsKey(axis))
            {
                bool flag = (Axis_List[axis]).MotorOn();
                if (flag)
                {
                    return 0;
                }
                else
                    return 1;
            }
            else
                return 2;
        }

        /// <summary>
        /// Multiple Axis On
        /// </summary>
        /// <param name="axis"></param>
        /// <returns>
        /// 0：成功
        /// 1：伺服ON失敗
        /// 2：軸未存在
        /// </returns>
        public int AG_MultiAxisOn(System.Collections.Generic.List<AxisNumber> axis)
        {
            // Same counting as AG_MultiAxisOff, using MotorOn. Any unknown axis gives 2 even after
            // the known axes have been switched on.
            int i = 0;
            int k = 0;
            for (int j = 0; j < axis.Count; j++)
            {
                if (Axis_List.ContainsKey(axis[j]))
                {

                    bool flag = Axis_List[axis[j]].MotorOn();
                    
                    if (flag)
                    {
                        i++;
                    }
                }
                else
                {
                    k++;
                }
            }
            if (k == 0)
            {
                if (i == axis.Count)
                {
                    return 0;
                }
                else
                    return 1;
            }
            else
                return 2;
        }
        /// <summary>
        /// All Axis Off
        /// </summary>
        /// <returns>
        /// 0：成功
        /// 1：部分軸伺服OFF失敗
        /// </returns>
        public int AG_AllAxisOff()
        {
            // Every registered axis is switched off, whatever its number.
            int i = 0;
            bool flag = false;
            // ElementAt walks Values from the start on every pass, so the total work grows with
            // the square of the number of axes. An empty Axis_List returns 0.
            for (int j = 0; j < Axis_List.Count; j++)
            {
                flag = Axis_List.Values.ElementAt(j).MotorOff();
                if (flag)
                {
                    i++;
                }
            }
            if (i == Axis_List.Count)
            {
                return 0;
            }
            else
                return 1;


        }

        /// <summary>
        /// Controller Index All Axis Off
        /// </summary>
        /// <param name="ControllerIndex"></param>
        /// <returns>
        /// 0：成功
        /// 1：部分軸伺服OFF失敗
        /// </returns>
        public int AG_AllAxisOff(int ControllerIndex)
        {
            // ControllerIndex is the 1-based XML position. The axis list comes from
            // controllerAxes, which also exists for controllers that failed to connect. Those
            // axes are not in Axis_List and count as failures.
            int i = 0;
            bool flag = false;
            // An unknown ControllerIndex throws KeyNotFoundException. The && stops MotorOff from
            // being called for unregistered axes. Example: an AGC300 whose three axes give true,
            // true, false returns 1.
            for (int j = 0; j < controllerAxes[ControllerIndex].Length; j++)
            {
                flag = Axis_List.TryGetValue((AxisNumber)controllerAxes[ControllerIndex][j], out RalleRio.ISingleAxis singleAxis) && singleAxis.MotorOff();
                if (flag)
                {
                    i++;
                }
            }
            if (i == controllerAxes[ControllerIndex].Length)
            {
                return 0;
            }
            else
                return 1;
        }

        /// <summary>
        /// All Axis On
        /// </summary>
        /// <returns>
        /// 0：成功
        /// 1：部分軸伺服ON失敗
        /// </returns>
        public int AG_AllAxisOn()
        {
            // Same as AG_AllAxisOff: every registered axis, whatever its number.
            int i = 0;
            bool flag = false;
            // Same pattern as AG_AllAxisOff, using MotorOn. With no registered axes the count
            // check passes and 0 is returned.
            for (int j = 0; j < Axis_List.Count; j++)
            {
                flag = Axis_List.Values.ElementAt(j).MotorOn();
                if (flag)
                {
                    i++;
                }
            }
            if (i == Axis_List.Count)
            {
                return 0;
            }
            else
                return 1;
        }

        /// <summary>
        /// Controller Index All Axis On
        /// </summary>
        /// <param name="ControllerIndex"></param>
        /// <returns>
        /// 0：成功
        /// 1：部分軸伺服ON失敗
        /// </returns>
        public int AG_AllAxisOn(int ControllerIndex)
        {
            // Same pattern as the controller overload of AG_AllAxisOff. An unknown ControllerIndex
            // throws KeyNotFoundException, and axes missing from Axis_List count as failures.
            int i = 0;
            bool flag = false;
            for (int j = 0; j < controllerAxes[ControllerIndex].Length; j++)
            {
                flag = Axis_List.TryGetValue((AxisNumber)controllerAxes[ControllerIndex][j], out RalleRio.ISingleAxis singleAxis) && singleAxis.MotorOn();
                if (flag)
                {
                    i++;
                }
            }
            if (i == controllerAxes[ControllerIndex].Length)
            {
                return 0;
            }
            else
                return 1;
        }



        /// <summary>
        /// Jog mode
        /// </summary>
        /// <param name="axis"></param>
        /// <returns>
        /// 0：設置的運動模式
        /// 11：軸未存在
        /// </returns>
        public int AG_JogMode(AxisNumber axis)
        {
            // An assignment expression yields the value assigned, so the return is the JOG enum
            // value cast to int, not a value read back from the axis. An unknown axis returns 11
            // instead.
            if (Axis_List.ContainsKey(axis))
            {
                return Axis_List[axis].MotionMode = (int)RalleRio.MotionModeEnum.JOG;
            }
            else
                return 11;
        }

        /// <summary>
        /// Set Jog Parameter
        /// </summary>
        /// <param name="axis"></param>
        /// <param name="jogPrm"></param>
        /// <returns>
        /// 1：設置成功
        /// 0：設置失敗
        /// </returns>
        public int AG_SetJogPrm(AxisNumber axis, JogPrm jogPrm)
        {
            // Writes acc, dec and emrgdec through the axis properties, then sends the smooth value
            // as a Jerk command to the owning controller. Neither the reply nor the send result is
            // examined, so 1 means only that the axis was found.
            if (Axis_List.ContainsKey(axis))
            {
                if (Controller_List[axis] == "AGC300")
                {
                    SetJogPrm(axis, jogPrm);
                    string str;
                    // The axis letter is joined to the text before formatting. For an axis
                    // registered as letter B with smooth 50, the command sent is "BJerk=50".
                    mAGC300[Controller_Index[axis]].SendCommandString(string.Format(axisLetter[axis] + "Jerk={0}", jogPrm.smooth), out str);
                    return 1;
                }
                if (Controller_List[axis] == "AGC301")
                {
                    SetJogPrm(axis, jogPrm);
                    string str;
                    mAGC301[Controller_Index[axis]].SendCommandString(string.Format(axisLetter[axis] + "Jerk={0}", jogPrm.smooth), out str);
                    return 1;
                }
                if (Controller_List[axis] == "AGD155")
                {
                    SetJogPrm(axis, jogPrm);
                    string str;
                    mAGD155[Controller_Index[axis]].SendCommandString(string.Format(axisLetter[axis] + "Jerk={0}", jogPrm.smooth), out str);
                    return 1;
                }
                if (Controller_List[axis] == "AGM400")
                {
                    SetJogPrm(axis, jogPrm);
                    string str;
                    mAGM400[Controller_Index[axis]].SendCommandString(string.Format(axisLetter[axis] + "Jerk={0}", jogPrm.smooth), out str);
                    return 1;
                }
                if (Controller_List[axis] == "AGM800")
                {
                    SetJogPrm(axis, jogPrm);
                    string str;
                    mAGM800[Controller_Index[axis]].SendCommandString(string.Format(axisLetter[axis] + "Jerk={0}", jogPrm.smooth), out str);
                    return 1;
                }

            }
            return 0;

        }

        /// <summary>
        /// Assumes the axis is registered; every caller checks Axis_List first.
        /// </summary>
        private void SetJogPrm(AxisNumber axis, JogPrm jogPrm)
        {
            Axis_List[axis].Accel = jogPrm.acc;
            Axis_List[axis].Decel = jogPrm.dec;
            Axis_List[axis].EmrgDecel = jogPrm.emrgdec;
        }
        /// <summary>
        /// Get Jog Parameter
        /// </summary>
        /// <param name="axis"></param>
        /// <param name="jogPrm"></param>
        /// <returns>
        /// 1：獲取成功
        /// 0：獲取失敗
        /// </returns>
        public int AG_GetJogPrm(AxisNumber axis, out JogPrm jogPrm)
        {
            // acc, dec and emrgdec come from the axis properties, and smooth comes from querying
            // "<letter>Jerk" without "=". int.TryParse stores 0 when the reply is not an integer,
            // and 1 is still returned.
            if (Axis_List.ContainsKey(axis))
            {
                if (Controller_List[axis] == "AGC300")
                {
                    GetJogPrm(axis, out jogPrm);
                    string str;
                    mAGC300[Controller_Index[axis]].SendCommandString(axisLetter[axis] + "Jerk", out str);
                    int.TryParse(str, out jogPrm.smooth);
                    return 1;
                }
                if (Controller_List[axis] == "AGC301")
                {
                    GetJogPrm(axis, out jogPrm);
                    string str;
                    mAGC301[Controller_Index[axis]].SendCommandString(axisLetter[axis] + "Jerk", out str);
                    int.TryParse(str, out jogPrm.smooth);
                    return 1;
                }
                if (Controller_List[axis] == "AGD155")
                {
                    GetJogPrm(axis, out jogPrm);
                    string str;
                    mAGD155[Controller_Index[axis]].SendCommandString(axisLetter[axis] + "Jerk", out str);
                    int.TryParse(str, out jogPrm.smooth);
                    return 1;
                }
                if (Controller_List[axis] == "AGM400")
                {
                    GetJogPrm(axis, out jogPrm);
                    string str;
                    mAGM400[Controller_Index[axis]].SendCommandString(axisLetter[axis] + "Jerk", out str);
                    int.TryParse(str, out jogPrm.smooth);
                    return 1;
                }
                if (Controller_List[axis] == "AGM800")
                {
                    GetJogPrm(axis, out jogPrm);
                    string str;
                    mAGM800[Controller_Index[axis]].SendCommandString(axisLetter[axis] + "Jerk", out str);
                    int.TryParse(str, out jogPrm.smooth);
                    return 1;
                }
            }
            // An unknown axis gets acc 100, dec 100, emrgdec 0 and smooth 0. All four fields must
            // be set because an out struct has to be fully assigned before returning.
            jogPrm.acc = 100;
            jogPrm.dec = 100;
            jogPrm.emrgdec = 0;
            jogPrm.smooth = 0;
            return 0;
        }

        /// <summary>
        /// smooth is set to 0 only so that the out struct is fully assigned. AG_GetJogPrm
        /// overwrites it with the controller's reply.
        /// </summary>
        private void GetJogPrm(AxisNumber axis, out JogPrm jogPrm)
        {
            jogPrm.acc = Axis_List[axis].Accel;
            jogPrm.dec = Axis_List[axis].Decel;
            jogPrm.emrgdec = Axis_List[axis].EmrgDecel;
            jogPrm.smooth = 0;
        }
        /// <summary>
        /// Get Jog Velocity
        /// </summary>
        /// <param name="axis"></param>
        /// <param name="vel"></param>
        /// <returns>
        /// 1：獲取成功
        /// 0：獲取失敗
        /// </returns>
        public int AG_GetJogVel(AxisNumber axis, out int vel)
        {
            // Reads the same Speed property that AG_StartPtp and AG_StartRepPtp write, so it
            // returns the last speed set on the axis, whichever method set it.
            if (Axis_List.ContainsKey(axis))
            {
                vel = Axis_List[axis].Speed;
                return 1;
            }
            else
            {
                vel = 0;
                return 0;
            }
        }

        /// <summary>
        /// Start Jog
        /// </summary>
        /// <param name="axis"></param>
        /// <param name="vel"></param>
        /// <param name="dir"></param>
        /// <returns>
        /// 1：設置成功
        /// 0：設置失敗
        /// </returns>
        public int AG_StartJog(AxisNumber axis, int vel, int dir)
        {
            // dir 0 passes vel unchanged and dir 1 passes -vel. For example, vel 500 with dir 1
            // calls Jog(-500). Any other dir makes no call and returns 0, and vel itself is not
            // checked, so a negative vel with dir 0 also jogs in the negative direction.
            if (Axis_List.ContainsKey(axis))
            {
                bool flag = false;
                if (dir == 0)
                {
                    flag=Axis_List[axis].Jog(vel);
                }
                else if (dir == 1)
                {

                    flag=Axis_List[axis].Jog(-vel);
                }
                if (flag)
                {
                    return 1;
                }
            }
            return 0;
        }


        /// <summary>
        /// PTP Mode
        /// </summary>
        /// <param name="axis"></param>
        /// <returns>
        /// 1：設置的運動模式
        /// 0：軸未存在
        /// </returns>
        public int AG_PtpMode(AxisNumber axis)
        {
            // Same as AG_JogMode with the PTP value, except that an unknown axis returns 0 rather
            // than 11.
            if (Axis_List.ContainsKey(axis))
            {
                return Axis_List[axis].MotionMode = (int)RalleRio.MotionModeEnum.PTP;
            }
            else
                return 0;
        }

        /// <summary>
        /// Set PTP Parameter
        /// </summary>
        /// <param name="axis"></param>
        /// <param name="ptpPrm"></param>
        /// <returns>
        /// 1：設置成功
        /// 0：設置失敗
        /// </returns>
        public int AG_SetPtpPrm(AxisNumber axis, PtpPrm ptpPrm)
        {

            // Writes the same Accel, Decel, EmrgDecel properties and the same Jerk command as
            // AG_SetJogPrm, so jog and PTP share these settings on an axis. Returns 1 whenever the
            // axis is registered.
            if (Axis_List.ContainsKey(axis))
            {
                if (Controller_List[axis] == "AGC300")
                {
                    SetPtpPrm(axis, ptpPrm);
                    string str;
                    mAGC300[Controller_Index[axis]].SendCommandString(string.Format(axisLetter[axis] + "Jerk={0}", ptpPrm.smooth), out str);
                    return 1;
                }
                if (Controller_List[axis] == "AGC301")
                {
                    SetPtpPrm(axis, ptpPrm);
                    string str;
                    mAGC301[Controller_Index[axis]].SendCommandString(string.Format(axisLetter[axis] + "Jerk={0}", ptpPrm.smooth), out str);
                    return 1;
                }
                if (Controller_List[axis] == "AGD155")
                {
                    SetPtpPrm(axis, ptpPrm);
                    string str;
                    mAGD155[Controller_Index[axis]].SendCommandString(string.Format(axisLetter[axis] + "Jerk={0}", ptpPrm.smooth), out str);
                    return 1;
                }
                if (Controller_List[axis] == "AGM400")
                {
                    SetPtpPrm(axis, ptpPrm);
                    string str;
                    mAGM400[Controller_Index[axis]].SendCommandString(string.Format(axisLetter[axis] + "Jerk={0}", ptpPrm.smooth), out str);
                    return 1;
                }
                if (Controller_List[axis] == "AGM800")
                {
                    SetPtpPrm(axis, ptpPrm);
                    string str;
                    mAGM800[Controller_Index[axis]].SendCommandString(string.Format(axisLetter[axis] + "Jerk={0}", ptpPrm.smooth), out str);
                    return 1;
                }

            }
            return 0;
        }

        /// <summary>
        /// Assumes the axis is registered, like SetJogPrm.
        /// </summary>
        private void SetPtpPrm(AxisNumber axis, PtpPrm ptpPrm)
        {
            Axis_List[axis].Accel = ptpPrm.acc;
            Axis_List[axis].Decel = ptpPrm.dec;
            Axis_List[axis].EmrgDecel = ptpPrm.emrgdec;
        }
        /// <summary>
        /// Get PTP Parameter
        /// </summary>
        /// <param name="axis"></param>
        /// <param name="ptpPrm"></param>
        /// <returns>
        /// 1：獲取成功
        /// 0：獲取失敗
        /// </returns>
        public int AG_GetPtpPrm(AxisNumber axis, out PtpPrm ptpPrm)
        {
            // Reads the same properties and the same Jerk query as AG_GetJogPrm. An unparsable
            // reply leaves smooth at 0 while still returning 1.
            if (Axis_List.ContainsKey(axis))
            {
                if (Controller_List[axis] == "AGC300")
                {
                    GetPtpPrm(axis, out ptpPrm);
                    string str;
                    mAGC300[Controller_Index[axis]].SendCommandString(axisLetter[axis] + "Jerk", out str);
                    int.TryParse(str, out ptpPrm.smooth);
                    return 1;
                }
                if (Controller_List[axis] == "AGC301")
                {
                    GetPtpPrm(axis, out ptpPrm);
                    string str;
                    mAGC301[Controller_Index[axis]].SendCommandString(axisLetter[axis] + "Jerk", out str);
                    int.TryParse(str, out ptpPrm.smooth);
                    return 1;
                }
                if (Controller_List[axis] == "AGD155")
                {
                    GetPtpPrm(axis, out ptpPrm);
                    string str;
                    mAGD155[Controller_Index[axis]].SendCommandString(axisLetter[axis] + "Jerk", out str);
                    int.TryParse(str, out ptpPrm.smooth);
                    return 1;
                }
                if (Controller_List[axis] == "AGM400")
                {
                    GetPtpPrm(axis, out ptpPrm);
                    string str;
                    mAGM400[Controller_Index[axis]].SendCommandString(axisLetter[axis] + "Jerk", out str);
                    int.TryParse(str, out ptpPrm.smooth);
                    return 1;
                }
                if (Controller_List[axis] == "AGM800")
                {
                    GetPtpPrm(axis, out ptpPrm);
                    string str;
                    mAGM800[Controller_Index[axis]].SendCommandString(axisLetter[axis] + "Jerk", out str);
                    int.TryParse(str, out ptpPrm.smooth);
                    return 1;
                }
            }
            // Same defaults as AG_GetJogPrm for an unknown axis.
            ptpPrm.acc = 100;
            ptpPrm.dec = 100;
            ptpPrm.emrgdec = 0;
            ptpPrm.smooth = 0;
            return 0;
        }

        /// <summary>
        /// smooth is set to 0 so the struct is assigned. AG_GetPtpPrm replaces it with the parsed
        /// reply.
        /// </summary>
        private void GetPtpPrm(AxisNumber axis, out PtpPrm ptpPrm)
        {
            ptpPrm.acc = Axis_List[axis].Accel;
            ptpPrm.dec = Axis_List[axis].Decel;
            ptpPrm.emrgdec = Axis_List[axis].EmrgDecel;
            ptpPrm.smooth = 0;
        }
        /// <summary>
        /// Get PTP Velocity
        /// </summary>
        /// <param name="axis"></param>
        /// <param name="vel"></param>
        /// <returns>
        /// 1：獲取成功
        /// 0：獲取失敗
        /// </returns>
        public int AG_GetPtpVel(AxisNumber axis, out int vel)
        {
            // Reads the shared Speed property, so it returns the same value as AG_GetJogVel.
            if (Axis_List.ContainsKey(axis))
            {
                vel = Axis_List[axis].Speed;
                return 1;
            }
            else
            {
                vel = 0;
                return 0;
            }
        }

        /// <summary>
        /// Start PTP
        /// </summary>
        /// <param name="axis"></param>
        /// <param name="mode">
        /// 0: 相對運動
        /// 1：絕對運動
        /// </param>
        /// <param name="pos"></param>
        /// <param name="vel"></param>
        /// <returns>
        /// 0：開啟PTP運動失敗
        /// 1：開啟PTP運動成功
        /// </returns>
        public int AG_StartPtp(AxisNumber axis, int mode, int pos, int vel)
        {
            // Speed is written before the move call so that the move runs at vel. mode 0 calls
            // MoveRel and mode 1 calls MoveAbs. Any other mode leaves Speed unchanged, moves
            // nothing and returns 0.
            if (Axis_List.ContainsKey(axis))
            {

                bool flag = false;
                if (mode == 0)
                {

                    Axis_List[axis].Speed = vel;
                    flag = Axis_List[axis].MoveRel(pos, null, null, null);
                }
                else if (mode == 1)
                {
                    Axis_List[axis].Speed = vel;
                    flag = Axis_List[axis].MoveAbs(pos, null, null, null);
                }
                if (flag)
                {
                    return 1;
                }
            }
            return 0;

        }



        /// <summary>
        /// Repeat PTP mode
        /// </summary>
        /// <param name="axis"></param>
        /// <returns>
        /// 2：設置的運動模式
        /// 11：軸未存在
        /// </returns>
        public int AG_PtpRepMode(AxisNumber axis)
        {
            // Returns the PTP_REP enum value as assigned, or 11 for an unknown axis.
            if (Axis_List.ContainsKey(axis))
            {
                return Axis_List[axis].MotionMode = (int)RalleRio.MotionModeEnum.PTP_REP;
            }
            else
                return 11;
        }

        /// <summary>
        /// Get Repeat PTP Wait Time
        /// </summary>
        /// <param name="axis"></param>
        /// <param name="time"></param>
        /// <returns>
        /// 1：獲取成功
        /// 0：獲取失敗
        /// </returns>
        public int AG_GetPtpRepWait(AxisNumber axis, out int time)
        {
            // Sends "<letter>RptWait" to the owning controller and parses the reply into time. An
            // unparsable reply gives time 0 and still returns 1.
            if (Axis_List.ContainsKey(axis))
            {
                if (Controller_List[axis] == "AGC300")
                {
                    string str;
                    mAGC300[Controller_Index[axis]].SendCommandString(axisLetter[axis] + "RptWait", out str);
                    int.TryParse(str, out time);
                    return 1;
                }
                if (Controller_List[axis] == "AGC301")
                {
                    string str;
                    mAGC301[Controller_Index[axis]].SendCommandString(axisLetter[axis] + "RptWait", out str);
                    int.TryParse(str, out time);
                    return 1;
                }
                // Same query as the other types, sent through the AGD155 array.
                if (Controller_List[axis] == "AGD155")                {
                    string str;
                    mAGD155[Controller_Index[axis]].SendCommandString(axisLetter[axis] + "RptWait", out str);
                    int.TryParse(str, out time);
                    return 1;
                }
                if (Controller_List[axis] == "AGM400")
                {
                    string str;
                    mAGM400[Controller_Index[axis]].SendCommandString(axisLetter[axis] + "RptWait", out str);
                    int.TryParse(str, out time);
                    return 1;
                }
                if (Controller_List[axis] == "AGM800")
                {
                    string str;
                    mAGM800[Controller_Index[axis]].SendCommandString(axisLetter[axis] + "RptWait", out str);
                    int.TryParse(str, out time);
                    return 1;
                }
            }
            time = 0;
            return 0;
        }

        /// <summary>
        /// Start Repeat PTP
        /// </summary>
        /// <param name="axis"></param>
        /// <param name="mode">
        /// 0：相對
        /// 1：絕對
        /// </param>
        /// <param name="pos"></param>
        /// <param name="vel"></param>
        /// <param name="time"></param>
        /// <returns>
        /// 0：開啟重複PTP運動失敗
        /// 1：開啟重複PTP運動成功
        /// </returns>
        public int AG_StartRepPtp(AxisNumber axis, int mode, int pos, int vel, int time)
        {
            // As in AG_StartPtp, Speed is set before the move. mode 0 or 1 picks the relative or
            // absolute repetitive move, with time passed as the second argument. Any other mode
            // returns 0.
            if (Axis_List.ContainsKey(axis))
            {
                bool flag = false;

                if (mode == 0)
                {
                    Axis_List[axis].Speed = vel;

                    flag=Axis_List[axis].MoveRelRepetitive(pos, time, null, null, null);
                }
                else if (mode == 1)
                {
                    Axis_List[axis].Speed = vel;
                    flag = Axis_List[axis].MoveAbsRepetitive(pos, time, null, null, null);
                }
                if (flag)
                {
                    return 1;
                }
                return 0;
            }
            return 0;
        }

        /// <summary>
        /// Get Status
        /// </summary>
        /// <param name="axis"></param>
        /// <param name="status"></param>
        /// <returns>
        /// 1：讀取成功
        /// 0：軸未存在，status為11
        /// </returns>
        public int AG_GetStatus(AxisNumber axis, out int status)
        {
            // Returns the axis's MotionStat value unchanged. An unknown axis gives status 11 and
            // return 0.
            if (Axis_List.ContainsKey(axis))
            {
               status = Axis_List[axis].MotionStat;
               return 1;
            }
            else
                status = 11;
            return 0;


        }
        /// <summary>
        /// Sends "ClearErr" to the controller that owns the axis; the command carries no axis
        /// letter. Returns 1 whenever the axis is registered, whatever the reply.
        /// </summary>
        public int CleStatus(AxisNumber axis)
        {
            if (Axis_List.ContainsKey(axis))
            {
                if (Controller_List[axis] == "AGC300")
                {
                    string str;
                    mAGC300[Controller_Index[axis]].SendCommandString("ClearErr", out str);

                    return 1;
                }
                if (Controller_List[axis] == "AGC301")
                {
                    string str;
                    mAGC301[Controller_Index[axis]].SendCommandString("ClearErr", out str);

                    return 1;
                }
                if (Controller_List[axis] == "AGD155")
                {
                    string str;
                    mAGD155[Controller_Index[axis]].SendCommandString("ClearErr", out str);

                    return 1;
                }
                if (Controller_List[axis] == "AGM400")
                {
                    string str;
                    mAGM400[Controller_Index[axis]].SendCommandString("ClearErr", out str);

                    return 1;
                }
                if (Controller_List[axis] == "AGM800")
                {
                    string str;
                    mAGM800[Controller_Index[axis]].SendCommandString("ClearErr", out str);

                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Get Profile Mode
        /// </summary>
        /// <param name="axis"></param>
        /// <param name="pValue"></param>
        /// <returns>
        /// 1：讀取成功
        /// 0：讀取失敗
        /// </returns>
        public int AG_GetPrfMode(AxisNumber axis, out int pValue)
        {
            // An unknown axis gives pValue 10 and return 0. Otherwise pValue is the axis's current
            // MotionMode.
            if (Axis_List.ContainsKey(axis))
            {
                pValue = Axis_List[axis].MotionMode;
                return 1;
            }
            else
            {
                pValue = 10;
                return 0;
            }
        }

        /// <summary>
        /// Get Profile Position
        /// </summary>
        /// <param name="axis"></param>
        /// <param name="pValue"></param>
        /// <returns>
        /// 1：讀取成功
        /// 0：讀取失敗
        /// </returns>
        public int AG_GetPrfPos(AxisNumber axis, out int pValue)
        {
            // Returns the axis's PosRef value, or 0 with return 0 for an unknown axis.
            if (Axis_List.ContainsKey(axis))
            {
                pValue = Axis_List[axis].PosRef;
                return 1;
            }
            else
            {
                pValue = 0;
                return 0;
            }
        }
        /// <summary>
        /// Get Profile Velocity
        /// </summary>
        /// <param name="axis"></param>
        /// <param name="pValue"></param>
        /// <returns>
        /// 1：讀取成功
        /// 0：讀取失敗
        /// </returns>
        public int AG_GetPrfVel(AxisNumber axis, out int pValue)
        {
            // Returns the axis's VelRef value, or 0 with return 0 for an unknown axis.
            if (Axis_List.ContainsKey(axis))
            {
                pValue = Axis_List[axis].VelRef;
                return 1;
            }

            else
            {
                pValue = 0;
                return 0;
            }
        }

        public int AG_Stop(long mask, long option)
        {
            // Starts at 1 and drops to 0 as soon as any requested stop or abort fails. With mask
            // and option both 0, the method returns 1 without calling anything.
            int flag = 1;
            System.Int64[] bit1;
            // Only as many bits as there are configured axes are examined. Higher bits are
            // ignored. A set bit for an axis whose controller is not connected counts as failed.
            getbit(mask, out bit1);
            System.Int64[] bit2;
            getbit(option, out bit2);

            // Bit i refers to index[i], the i-th axis number in file order, not to axis number i.
            // Example: with index {1, 2, 3, 5} and mask 10 (binary 1010), positions 1 and 3 are
            // set, so axes 2 and 5 are stopped.
            for (int i = 0; i < index.Count; i++)
            {
                // A set mask bit calls Stop, and the option bit at that position is then not
                // looked at. Abort is used only where the mask bit is clear and the option bit is
                // set.
                if (bit1[i] == 1)
                {
                    bool j = Axis_List.TryGetValue((AxisNumber)index[i], out RalleRio.ISingleAxis singleAxis) && singleAxis.Stop();
                    if (!j)
                    {
                        flag = 0;
                    }
                }
                else if (bit2[i] == 1)
                {
                    bool j = Axis_List.TryGetValue((AxisNumber)index[i], out RalleRio.ISingleAxis singleAxis) && singleAxis.Abort();
                    if (!j)
                    {
                        flag = 0;
                    }
            }
                
            }
            return flag;
        }

        /// <summary>
        /// Splits the value into one 0/1 entry per configured axis, least significant bit first,
        /// e.g. 6 with three axes gives {0, 1, 1}.
        /// </summary>
        public void getbit(Int64 mask, out System.Int64[] bit)
        {
            // Each entry is bit i of mask. With more than 64 configured axes, position 64 reads
            // bit 0 again, because C# uses only the low six bits of a long shift count.
            bit = new long[index.Count];
            for (int i = 0; i < index.Count; i++)
            {
                bit[i] = (mask >> i) & 1;
            }
        }

        /// <summary>
        /// axis must be the first axis of a controller that has a group. The synchronous accel and
        /// decel are sent first, and LinearAbsoluteXY runs only if that step reports success.
        /// </summary>
        public int AG_LineXY(AxisNumber axis, Int32 xPos, Int32 yPos, Int32 synAcc, Int32 synDec, Int32 vel, Int32 velEnd)
        {
            if (Group_List.ContainsKey(axis))
            {
                bool flag = syn( axis,  synAcc,  synDec);
                if (!flag)
                {
                    return 0;
                }
                bool flag1 = Group_List[axis].LinearAbsoluteXY(xPos, yPos, vel,velEnd);
                if (flag1)
                {
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Sends "CNCAAccel=&lt;synAcc&gt;" and then "CNCADccel=&lt;synDec&gt;" to the controller
        /// owning the axis. These texts are sent as they stand. Replies are not examined; true is
        /// returned for any of the five type names and false for anything else.
        /// </summary>
        private bool syn(AxisNumber axis, Int32 synAcc, Int32 synDec)
        {
            if (Controller_List[axis] == "AGC300")
            {
                string str;
                mAGC300[Controller_Index[axis]].SendCommandString(string.Format("CNCAAccel={0}", synAcc), out str);
                string str2;
                mAGC300[Controller_Index[axis]].SendCommandString(string.Format("CNCADccel={0}", synDec), out str2);
                return true;
            }
            if (Controller_List[axis] == "AGC301")
            {
                string str;
                mAGC301[Controller_Index[axis]].SendCommandString(string.Format("CNCAAccel={0}", synAcc), out str);
                string str2;
                mAGC301[Controller_Index[axis]].SendCommandString(string.Format("CNCADccel={0}", synDec), out str2);
                return true;
            }
            if (Controller_List[axis] == "AGD155")
            {
                string str;
                mAGD155[Controller_Index[axis]].SendCommandString(string.Format("CNCAAccel={0}", synAcc), out str);
                string str2;
                mAGD155[Controller_Index[axis]].SendCommandString(string.Format("CNCADccel={0}", synDec), out str2);
                return true;
            }
            if (Controller_List[axis] == "AGM400")
            {
                string str;
                mAGM400[Controller_Index[axis]].SendCommandString(string.Format("CNCAAccel={0}", synAcc), out str);
                string str2;
                mAGM400[Controller_Index[axis]].SendCommandString(string.Format("CNCADccel={0}", synDec), out str2);
                return true;
            }
            if (Controller_List[axis] == "AGM800")
            {
                string str;
                mAGM800[Controller_Index[axis]].SendCommandString(string.Format("CNCAAccel={0}", synAcc), out str);
                string str2;
                mAGM800[Controller_Index[axis]].SendCommandString(string.Format("CNCADccel={0}", synDec), out str2);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same sequence as AG_LineXY, using the group's LinearAbsoluteXZ.
        /// </summary>
        public int AG_LineXZ(AxisNumber axis, Int32 xPos, Int32 zPos, Int32 synAcc, Int32 synDec, Int32 vel, Int32 velEnd)
        {
            if (Group_List.ContainsKey(axis))
            {
                bool flag = syn(axis, synAcc, synDec);
                if (!flag)
                {
                    return 0;
                }
                bool flag1 = Group_List[axis].LinearAbsoluteXZ(xPos, zPos, vel,velEnd);
                if (flag1)
                {
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Same sequence as AG_LineXY, using LinearAbsoluteYZ with the Y and Z targets.
        /// </summary>
        public int AG_LineYZ(AxisNumber axis, Int32 yPos, Int32 zPos, Int32 synAcc, Int32 synDec, Int32 vel, Int32 velEnd)
        {
            if (Group_List.ContainsKey(axis))
            {
                bool flag = syn(axis, synAcc, synDec);
                if (!flag)
                {
                    return 0;
                }
                bool flag1 = Group_List[axis].LinearAbsoluteYZ(yPos, zPos, vel,velEnd);
                if (flag1)
                {
                    return 1;
                }
            }
            return 0;

        }


        /// <summary>
        /// Same sequence as AG_LineXY, with a three-coordinate LinearAbsoluteXYZ call.
        /// </summary>
        public int AG_LineXYZ(AxisNumber axis, Int32 xPos, Int32 yPos, Int32 zPos, Int32 synAcc, Int32 synDec, Int32 vel, Int32 velEnd)
        {
            if (Group_List.ContainsKey(axis))
            {
                bool flag = syn(axis, synAcc, synDec);
                if (!flag)
                {
                    return 0;
                }
                bool flag1 = Group_List[axis].LinearAbsoluteXYZ(xPos, yPos, zPos, vel,velEnd);
                if (flag1)
                {
                    return 1;
                }
            }
            return 0;
        }



        /// <summary>
        /// Sends the synchronous accel and decel, then passes end point, centre and dir unchanged
        /// to the group's ArcXY.
        /// </summary>
        public int AG_ArcXY(AxisNumber axis, Int32 xPos, Int32 yPos, Int32 xCenter, Int32 yCenter, Int32 dir, Int32 synAcc, Int32 synDec, Int32 vel, Int32 velEnd)
        {
            if (Group_List.ContainsKey(axis))
            {
                bool flag = syn(axis, synAcc, synDec);
                if (!flag)
                {
                    return 0;
                }
                bool flag1 = Group_List[axis].ArcXY(xPos, yPos, xCenter, yCenter, dir, vel,velEnd);
                if (flag1)
                {
                    return 1;
                }
            }
            return 0;

        }

        /// <summary>
        /// Same as AG_ArcXY for the X and Z pair.
        /// </summary>
        public int AG_ArcXZ(AxisNumber axis, Int32 xPos, Int32 zPos, Int32 xCenter, Int32 zCenter, Int32 dir, Int32 synAcc, Int32 synDec, Int32 vel, Int32 velEnd)
        {
            if (Group_List.ContainsKey(axis))
            {
                bool flag = syn(axis, synAcc, synDec);
                if (!flag)
                {
                    return 0;
                }
                bool flag1 = Group_List[axis].ArcXZ(xPos, zPos, xCenter, zCenter, dir, vel,velEnd);
                if (flag1)
                {
                    return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// Same as AG_ArcXY for the Y and Z pair.
        /// </summary>
        public int AG_ArcYZ(AxisNumber axis, Int32 yPos, Int32 zPos, Int32 yCenter, Int32 zCenter, Int32 dir, Int32 synAcc, Int32 synDec, Int32 vel, Int32 velEnd)
        {
            if (Group_List.ContainsKey(axis))
            {
                bool flag = syn(axis, synAcc, synDec);
                if (!flag)
                {
                    return 0;
                }
                bool flag1 = Group_List[axis].ArcYZ(yPos, zPos, yCenter, zCenter, dir, vel,velEnd);
                if (flag1)
                {
                    return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// Forwards ms to the group's Delay. Returns 0 when the axis has no group or Delay reports
        /// failure.
        /// </summary>
        public int AG_CncDelay(AxisNumber axis, Int32 ms)
        {
            if (Group_List.ContainsKey(axis))
            {
                bool flag = Group_List[axis].Delay(ms);
                if (flag)
                {
                    return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// Passes the four profile values straight to SetMotionProfile on the group registered
        /// under this axis.
        /// </summary>
        public int AG_CncSetParam(AxisNumber axis, Int32 percent, Int32 vAccel, Int32 vDecel, Int32 vsfactor)
        {
            if (Group_List.ContainsKey(axis))
            {
                bool flag = Group_List[axis].SetMotionProfile(percent, vAccel, vDecel, vsfactor);
                if (flag)
                {
                    return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// Only Group_List is checked, but the IO_List lookup that follows uses the same key. Every
        /// axis that has a group also has an I/O module under that first axis, so the lookup finds
        /// it.
        /// </summary>
        public int AG_CncWriteDout(AxisNumber axis, Int32 bit, Int32 value)
        {
            if (Group_List.ContainsKey(axis))
            {
                (IO_List[axis]).DOutPort = bit;
                // The bit number has just been stored on that axis's I/O module; the group write
                // then sends value.
                bool flag = Group_List[axis].WriteDOutPort(value);
                if (flag)
                {
                    return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// The parameter named index hides the static index list inside this method. The value
        /// passed here goes only to WriteGenData.
        /// </summary>
        public int AG_CncWriteGenData(AxisNumber axis, Int32 index, Int32 value)
        {
            if (Group_List.ContainsKey(axis))
            {
                bool flag = Group_List[axis].WriteGenData(index, value);
                if (flag)
                {
                    return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// Passes the starting index and four values to MultiWriteGenData. As in
        /// AG_CncWriteGenData, the index parameter hides the static field.
        /// </summary>
        public int AG_CncMutiWriteGenData(AxisNumber axis, Int32 index, Int32 value1, Int32 value2, Int32 value3, Int32 value4)
        {
            if (Group_List.ContainsKey(axis))
            {
                bool flag = Group_List[axis].MultiWriteGenData(index, value1, value2, value3, value4);
                if (flag)
                {
                    return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// Like AG_CncMutiWriteGenData, with the three trigger arguments passed through unchanged.
        /// </summary>
        public int AG_CncMutiWriteGenDataWait(AxisNumber axis, Int32 index, Int32 value1, Int32 value2, Int32 value3, Int32 value4, Int32 trigIndex, Int32 trigTyp, Int32 trigVal)
        {
            if (Group_List.ContainsKey(axis))
            {
                bool flag = Group_List[axis].MultiWriteGenDataWait(index, value1, value2, value3, value4,trigIndex,trigTyp,trigVal);
                if (flag)
                {
                    return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// Calls ClearBuffer on the group and returns 1 only when it reports success.
        /// </summary>
        public int AG_CncClearBuffer(AxisNumber axis)
        {
            if (Group_List.ContainsKey(axis))
            {
                bool flag = Group_List[axis].ClearBuffer();
                if (flag)
                {
                    return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// Returns the group's Status array as the property gives it. An axis without a group gets
        /// a one-element array holding 0 and return 0.
        /// </summary>
        public int AG_CncStatus(AxisNumber axis,out int [] status)
        {
            if (Group_List.ContainsKey(axis))
            {
               status=Group_List[axis].Status;
                return 1;
            }
            status = new int[1];
            return 0;
        }
        /// <summary>
        /// Calls Begin on the group and returns 1 only when it reports success.
        /// </summary>
        public int AG_CncBegin(AxisNumber axis)
        {
            if (Group_List.ContainsKey(axis))
            {
                bool flag = Group_List[axis].Begin();
                if (flag)
                {
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Calls Pause on the group; returns 0 if the axis has no group or Pause fails.
        /// </summary>
        public int AG_CncPause(AxisNumber axis)
        {
            if (Group_List.ContainsKey(axis))
            {
                bool flag = Group_List[axis].Pause();
                if (flag)
                {
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Calls Resume on the group; returns 0 if the axis has no group or Resume fails.
        /// </summary>
        public int AG_CncResume(AxisNumber axis)
        {
            if (Group_List.ContainsKey(axis))
            {
                bool flag = Group_List[axis].Resume();
                if (flag)
                {
                    return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// Sends "CNCAStepMode=1" as a text command to the owning controller instead of calling the
        /// group object. Returns 1 whenever a group exists for the axis, whatever the reply.
        /// </summary>
        public int AG_CncStep(AxisNumber axis)
        {
            if (Group_List.ContainsKey(axis))
            {
                if (Controller_List[axis] == "AGC300")
                {
                    string str;
                    mAGC300[Controller_Index[axis]].SendCommandString("CNCAStepMode=1", out str);

                    return 1;
                }
                if (Controller_List[axis] == "AGC301")
                {
                    string str;
                    mAGC301[Controller_Index[axis]].SendCommandString("CNCAStepMode=1", out str);

                    return 1;
                }
                if (Controller_List[axis] == "AGD155")
                {
                    string str;
                    mAGD155[Controller_Index[axis]].SendCommandString("CNCAStepMode=1", out str);

                    return 1;
                }
                if (Controller_List[axis] == "AGM400")
                {
                    string str;
                    mAGM400[Controller_Index[axis]].SendCommandString("CNCAStepMode=1", out str);

                    return 1;
                }
                if (Controller_List[axis] == "AGM800")
                {
                    string str;
                    mAGM800[Controller_Index[axis]].SendCommandString("CNCAStepMode=1", out str);

                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Calls Stop on the group object rather than on the single axes, and returns 1 only when
        /// it reports success.
        /// </summary>
        public int AG_CncStop(AxisNumber axis)
        {
            if (Group_List.ContainsKey(axis))
            {
                bool flag = Group_List[axis].Stop();
                if (flag)
                {
                    return 1;
                }
            }
            return 0;
        }




    }
    




}
