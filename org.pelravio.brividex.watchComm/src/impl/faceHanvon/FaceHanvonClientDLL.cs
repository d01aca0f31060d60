namespace org.pelravio.brividex.watchComm.impl.faceHanvon
{
    enum DevType
    {
        /// <summary>
        /// Values are explicit, so reordering these members leaves their numbers unchanged.
        /// </summary>
        HDCP_DEV = 0,                     //HDCP
        HW_HDCP = 1,                      //HW_HDCP Device
        OTHERS = 2,
    };

    /// <summary>
    /// Only ip is set to 0. Here com and usb take 1 and 2 by position, so reordering changes them.
    /// </summary>
    enum CommType
    {
        ip = 0,
        com,
        usb,
    };

    /// <summary>
    /// Takes the method being handled plus two counts named all and index.
    /// </summary>
    public delegate void del_process_lists(FaceHanvonMethodsType cmd,int all,int index);

    public delegate int FuncProcessData(string strDevInfo, uint nStrDevInfoLen, string strRecvInfo ,uint nStrRecvInfo);

    public delegate int CallBack(uint nTotal, uint nDone);

    /// <summary>
    /// 处理异常
    /// </summary>
    public enum FaceHanvonErrorType
    {
        none = 0,
        unknown_command = 1,
        /// <summary>
        /// Only none and unknown_command are explicit. The members from bad_parameter to
        /// select_socket_error take 2 to 6 by position, so inserting a member above them renumbers
        /// them.
        /// </summary>
        bad_parameter ,
        device_busy ,
        employee_overflow ,
        unknown_id ,
        select_socket_error,
    }

    /// <summary>
    /// 人脸建议
    /// </summary>
    public enum FaceHanvonMethodsType
    {
        /// <summary>
        /// No explicit values: DeviceInfo is 0 and each member is one more than the one above, e.g.
        /// GetRecord is 9 and GetPicture is 60. Inserting or reordering members renumbers
        /// everything after, wherever the number is stored or compared.
        /// </summary>
        DeviceInfo,
        GetEmployeeID,
        GetEmployee,
        SetEmployee,
        DeleteEmployee,
        DeleteAllEmployee,
        SetNameTable,
        AddNameTable,
        DetectEmployeeData,
        GetRecord,
        DeleteAllRecord,
        InitDevice,
        InitDeviceAdmin,
        GetDeviceInfo,
        SetDeviceInfo,
        UpdateFirmware,
        GetNetInfo,
        SetNetInfo,
        GetMAC_SN,
        SetMAC_SN,
        DetectDevice,
        RestartDevice,
        SetDayLight,
        GetDayLight,
        SetWorkCode,
        GetWorkCode,
        ClearWorkCode,
        DeleteWorkCode,
        SetWorkStatus,
        GetWorkStatus,
        ClearWorkStatus,
        DeleteWorkStatus,
        GetManagerID,
        GetManager,
        SetManager,
        DeleteManager,
        GetAttendanceInterval,
        SetAttendanceInterval,
        OpenDoor,
        ConfirmPassword,
        SetRelayTime,
        GetRemoveAlarm,
        SetRemoveAlarm,
        GetFRAlarm,
        SetFRAlarm,
        GetMagneAlarm,
        SetMagneAlarm,
        GetDateTime,
        SetDateTime,
        GetVolume,
        SetVolume,
        GetWiegandOut, 
        SetWiegandOut,
        GetBell, 
        SetBell,
        GetOnOffSchedule, 
        SetOnOffSchedule,
        GetClientStatus, 
        SetClientStatus,
        GetPictureName,
        GetPicture
    };
    
    /// <summary>
    /// 人脸参数类型
    /// </summary>
    public enum FaceHanvonParamsTagsType
    {
        /// <summary>
        /// Only time is explicit, and the rest number by position, e.g. ip_address is 11 and valid
        /// is 91. The members enterType (18) and enter_type (19) are separate, with separate
        /// values.
        /// </summary>
        time=0,//时间
        id,//编号
        name,//姓名
        authority,//权限
        workcode,//工作号
        status,//状态
        card_src,//卡源
        photo,//照片
        dev_id, //设备编号
        dev_type,//设备类型
        comm_type,//通信类型
        ip_address, //IP地址
        password,//密码
        port_number,//端口地址
        commukey,//通信密码
        ip_port,//IP端口
        card_num,//卡号
        register_type,//注册方式
        enterType,//进入方式
        enter_type,//进入方式
        check_type, //考勤状态
        opendoor_type,//开门方式
        face_data,//人脸数据
        head_photo,//头像
        type, //类型
        card_type,//卡类型
        volume,//音量
        edition,//卡类
        wiegen,//韦根格式
        result,//设备返回结果
        total,//总数
        calid,//班次号
        reason,//扇区号
        start_time,//开始时间
        end_time,//结束时间
        week,//星期
        ip,//ip地址
        gateway,//网关地址
        netmask,//子网掩码
        mask,//掩码
        mac2,//MAC地址
        max_managernum,//设备最大注册管理员人数
        managernum,//设备已注册管理员人数
        max_faceregist,//设备最大注册人数
        real_faceregist,//设备已注册人数
        max_facerecord,//设备最大考勤记录数
        real_facerecord,//设备已存储考勤记录数
        max_cardregist,//设备最大卡数
        real_cardregist,//设备已注册卡数
        max_photorecord,//设备最大可照片数
        real_photorecord,//设备已存储照片数
        erasepage,//已清除页数
        writepage,//已写入页数
        md5,//加密数据
        SN,//序列号
        MAC,//设备物理地址
        support,//设备所支持的卡类型
        format,//考勤状态格式
        pass_word,//开门密码
        interval,//考勤间隔
        magne_delay,//磁锁开锁延时
        magne_period,//磁锁关锁时间
        date,//时间
        style,//报警持续时间
        pattern,//报警模式
        pulse_width,//脉宽
        content,//输出内容
        site_code,//站点
        oem_bit,//OEM号比特数
        oem_value,//OEM号
        area_bit,//区域号比特数
        card_bit,//卡号比特数
        event_start,//事件起点
        event_end,//事件结束
        odd_start,//奇偶校验起点
        odd_end, //奇偶校验终点
        area_value,//区域号
        bell_number,//响铃编号
        bell_sound,//响铃编号
        alarm_time,//报警时间
        bell_times,//响铃次数
        turn_on_status,//开机启用
        turn_on_time,//开机时间
        turn_off_status,//关机启用
        turn_off_time,//关机时间
        success,
        enable,//启用
        disable,//禁用
        fr_times,//拍照次数
        fr_period,//拍照时段
        relay_time,//继电器开时间
        valid,//成功
    }
    
    /// <summary>
    /// 韦根输出格式
    /// </summary>
    public enum FaceHanvonWiegandPatternType
    {
        /// <summary>
        /// Members number by position from w26 at 0 to customize at 4. They are not bit counts, so
        /// w34 is 2, not 34.
        /// </summary>
        w26,
        w26_site,
        w34,
        w34_site,
        customize,
    }
    
    /// <summary>
    /// 韦根输出内容
    /// </summary>
    public enum FaceHanvonWiegandContentType
    {
        /// <summary>
        /// UserID is 0 and CardNumber is 1, by position.
        /// </summary>
        UserID,
        CardNumber,
    }    
}
