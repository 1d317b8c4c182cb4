-- IxteNix database schema (Microsoft SQL Server T-SQL; batches separated by GO).
-- One table per [ActiveRecord] class, a column per mapped member under its mapped name; then the
-- tables, columns, views and procedures that only the library's raw SQL names.

CREATE TABLE CE_ErpBill (
    ID int IDENTITY(1,1) PRIMARY KEY,
    tid nvarchar(max) NULL,
    title nvarchar(max) NULL,
    tax nvarchar(max) NULL,
    bank nvarchar(max) NULL,
    bankac nvarchar(max) NULL,
    address nvarchar(max) NULL,
    phone nvarchar(max) NULL,
    price nvarchar(max) NULL,
    productId int NOT NULL DEFAULT 0,
    num int NOT NULL DEFAULT 0,
    type nvarchar(max) NULL,
    sendType nvarchar(max) NULL,
    email nvarchar(max) NULL,
    shopName nvarchar(max) NULL,
    buyer_nick nvarchar(max) NULL,
    createTime datetime NULL,
    executeTime datetime NULL,
    state int NOT NULL DEFAULT 0,
    userId int NOT NULL DEFAULT 0,
    returnReason nvarchar(max) NULL,
    modifyTime datetime NULL,
    comId int NOT NULL DEFAULT 0,
    fplsh nvarchar(max) NULL,
    fpdm nvarchar(max) NULL,
    fphm nvarchar(max) NULL,
    failerror nvarchar(max) NULL,
    img nvarchar(max) NULL,
    applymemo nvarchar(max) NULL,
    executeUser nvarchar(max) NULL,
    billOrderId nvarchar(max) NULL,
    unit nvarchar(max) NULL
);

CREATE TABLE CE_ErpCustomer (
    ID int IDENTITY(1,1) PRIMARY KEY,
    buyer_nick nvarchar(max) NULL,
    star_flag nvarchar(max) NULL,
    buy_day int NOT NULL DEFAULT 0,
    phone nvarchar(max) NULL,
    address nvarchar(max) NULL,
    total_fee float NOT NULL DEFAULT 0,
    buy_count int NOT NULL DEFAULT 0,
    lastbuy_time datetime NULL,
    seller_nick nvarchar(max) NULL,
    product_count int NOT NULL DEFAULT 0,
    lastTid nvarchar(max) NULL,
    isMore int NOT NULL DEFAULT 0,
    lastTid2 nvarchar(max) NULL,
    buyer_id nvarchar(max) NULL,
    lastbuy_time2 datetime NULL
);

CREATE TABLE CE_ErpDataSendOrderInfo (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ctid nvarchar(max) NULL,
    isSync bit NOT NULL DEFAULT 0,
    errorBack nvarchar(max) NULL,
    updateTime datetime NULL,
    dataJson nvarchar(max) NULL
);

CREATE TABLE CE_ErpDesignerBill (
    ID int IDENTITY(1,1) PRIMARY KEY,
    tid nvarchar(max) NULL,
    oid nvarchar(max) NULL,
    uid int NOT NULL DEFAULT 0,
    userName nvarchar(max) NULL,
    designerType int NOT NULL DEFAULT 0,
    designerTypeText nvarchar(max) NULL,
    designNum int NOT NULL DEFAULT 0,
    designSize nvarchar(max) NULL,
    modifyNum int NOT NULL DEFAULT 0,
    modifySize nvarchar(max) NULL,
    price float NOT NULL DEFAULT 0,
    realPrice float NOT NULL DEFAULT 0,
    create_time datetime NULL,
    create_u_id int NOT NULL DEFAULT 0,
    create_u_name nvarchar(max) NULL,
    update_time datetime NULL,
    update_u_id int NOT NULL DEFAULT 0,
    update_u_name nvarchar(max) NULL,
    isAudit int NOT NULL DEFAULT 0,
    isDel int NOT NULL DEFAULT 0
);

CREATE TABLE CE_ErpDesignerBillLog (
    ID int IDENTITY(1,1) PRIMARY KEY,
    tid nvarchar(max) NULL,
    orderState int NOT NULL DEFAULT 0,
    create_time datetime NULL,
    cont nvarchar(max) NULL,
    uId int NOT NULL DEFAULT 0,
    userName nvarchar(max) NULL
);

CREATE TABLE CE_ErpDesignerFinishRate (
    ID int IDENTITY(1,1) PRIMARY KEY,
    did int NOT NULL DEFAULT 0,
    Amount nvarchar(max) NULL,
    AllOrder int NOT NULL DEFAULT 0,
    WaitDesign int NOT NULL DEFAULT 0,
    Designing int NOT NULL DEFAULT 0,
    DesignFinish int NOT NULL DEFAULT 0,
    FinalizationRate nvarchar(max) NULL,
    PayPrice nvarchar(max) NULL,
    CTime datetime NULL
);

CREATE TABLE Ce_ErpDesignerFinishRateNew (
    ID int IDENTITY(1,1) PRIMARY KEY,
    did int NOT NULL DEFAULT 0,
    Amount nvarchar(max) NULL,
    AllOrder int NOT NULL DEFAULT 0,
    orgid int NOT NULL DEFAULT 0,
    name nvarchar(max) NULL,
    FinalizationRate int NOT NULL DEFAULT 0,
    FinalizationRate2 int NOT NULL DEFAULT 0,
    afterSaleSum int NOT NULL DEFAULT 0,
    resolutionSum int NOT NULL DEFAULT 0,
    splitSum int NOT NULL DEFAULT 0,
    refund int NOT NULL DEFAULT 0,
    onRefund nvarchar(max) NULL,
    csplitum int NOT NULL DEFAULT 0,
    Createtime datetime NULL,
    ctime datetime NULL,
    onFinalizationRate nvarchar(max) NULL
);

CREATE TABLE Ce_ErpDesignInfo (
    ID int IDENTITY(1,1) PRIMARY KEY,
    type int NOT NULL DEFAULT 0,
    tarId int NOT NULL DEFAULT 0,
    shopId int NOT NULL DEFAULT 0,
    designId int NOT NULL DEFAULT 0,
    orders int NOT NULL DEFAULT 0
);

CREATE TABLE CE_ErpExpressInfo (
    ID int IDENTITY(1,1) PRIMARY KEY,
    tid nvarchar(max) NULL,
    out_sid nvarchar(max) NULL,
    company_code nvarchar(max) NULL,
    company_name nvarchar(max) NULL,
    import_file nvarchar(max) NULL,
    supplierUserName nvarchar(max) NULL,
    state nvarchar(max) NULL,
    delivery_memo nvarchar(max) NULL,
    import_time datetime NULL,
    importUserId int NOT NULL DEFAULT 0,
    print_state int NOT NULL DEFAULT 0,
    province nvarchar(max) NULL,
    order_memo nvarchar(max) NULL,
    print_time datetime NULL,
    printUser nvarchar(max) NULL,
    deliveryType nvarchar(max) NULL,
    isMultiDelivery int NOT NULL DEFAULT 0
);

CREATE TABLE CE_ErpInvoicingInfo (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ComName nvarchar(max) NULL,
    CName nvarchar(max) NULL,
    Tax nvarchar(max) NULL,
    Address nvarchar(max) NULL,
    Phone nvarchar(max) NULL,
    Bank nvarchar(max) NULL,
    BankAcc nvarchar(max) NULL,
    BillKey nvarchar(max) NULL,
    legal nvarchar(max) NULL,
    taxrate nvarchar(max) NULL,
    LimitPrice float NOT NULL DEFAULT 0
);

CREATE TABLE CE_ErpMailInfo (
    ID int IDENTITY(1,1) PRIMARY KEY,
    name nvarchar(max) NULL,
    code nvarchar(max) NULL,
    cpCode nvarchar(max) NULL,
    addTime datetime NULL,
    isAuth int NOT NULL DEFAULT 0
);

CREATE TABLE Ce_ErpMessageAPI (
    ID int IDENTITY(1,1) PRIMARY KEY,
    tid nvarchar(max) NULL,
    ctid nvarchar(max) NULL,
    userId int NOT NULL DEFAULT 0,
    content nvarchar(max) NULL,
    isVisit bit NOT NULL DEFAULT 0,
    getToApi bit NOT NULL DEFAULT 0,
    creationtime datetime NULL
);

CREATE TABLE CE_ErpMessageTip (
    ID int IDENTITY(1,1) PRIMARY KEY,
    tid nvarchar(max) NULL,
    type int NOT NULL DEFAULT 0,
    userId int NOT NULL DEFAULT 0,
    sectionId int NOT NULL DEFAULT 0,
    isVisit bit NOT NULL DEFAULT 0,
    content nvarchar(max) NULL
);

CREATE TABLE CE_ErpMethod (
    id int IDENTITY(1,1) PRIMARY KEY,
    con nvarchar(max) NULL,
    addTime datetime NULL
);

CREATE TABLE CE_ErpModular (
    ID int IDENTITY(1,1) PRIMARY KEY,
    Url nvarchar(max) NULL,
    Tag nvarchar(max) NULL,
    isOperate bit NOT NULL DEFAULT 0,
    Icon nvarchar(max) NULL,
    ParentID int NOT NULL DEFAULT 0,
    Name nvarchar(max) NULL,
    Code nvarchar(max) NULL,
    OldOrder bit NOT NULL DEFAULT 0,
    Path nvarchar(max) NULL DEFAULT '',
    Sort int NOT NULL DEFAULT 0,
    IsDel bit NOT NULL DEFAULT 0,
    Memo nvarchar(max) NULL,
    ordernum int NOT NULL DEFAULT 0
);

CREATE TABLE CE_ErpNotice (
    ID int IDENTITY(1,1) PRIMARY KEY,
    Title nvarchar(max) NULL,
    Con nvarchar(max) NULL,
    Receiver nvarchar(max) NULL,
    CreatedTime datetime NULL,
    NoticeTime datetime NULL,
    ReadedCount int NOT NULL DEFAULT 0,
    senderId int NOT NULL DEFAULT 0,
    ReceiverStr nvarchar(max) NULL,
    NoticeType nvarchar(max) NULL
);

CREATE TABLE CE_ErpNoticeCell (
    ID int IDENTITY(1,1) PRIMARY KEY,
    nid int NOT NULL DEFAULT 0,
    IsRead int NOT NULL DEFAULT 0,
    ReadTime datetime NULL,
    uid int NOT NULL DEFAULT 0
);

CREATE TABLE CE_ErpOpt (
    ID int IDENTITY(1,1) PRIMARY KEY,
    PCode nvarchar(max) NULL,
    ParentID int NOT NULL DEFAULT 0,
    Name nvarchar(max) NULL,
    Code nvarchar(max) NULL,
    OldOrder bit NOT NULL DEFAULT 0,
    Path nvarchar(max) NULL DEFAULT '',
    Sort int NOT NULL DEFAULT 0,
    IsDel bit NOT NULL DEFAULT 0,
    Memo nvarchar(max) NULL
);

CREATE TABLE CE_ErpOrderFormData (
    ID int IDENTITY(1,1) PRIMARY KEY,
    tid nvarchar(max) NULL,
    content nvarchar(max) NULL,
    userId int NOT NULL DEFAULT 0
);

CREATE TABLE CE_ErpOrganization (
    ID int IDENTITY(1,1) PRIMARY KEY,
    pemShop nvarchar(max) NULL,
    ParentID int NOT NULL DEFAULT 0,
    Name nvarchar(max) NULL,
    Code nvarchar(max) NULL,
    OldOrder bit NOT NULL DEFAULT 0,
    Path nvarchar(max) NULL DEFAULT '',
    Sort int NOT NULL DEFAULT 0,
    IsDel bit NOT NULL DEFAULT 0,
    Memo nvarchar(max) NULL
);

CREATE TABLE CE_ErpPermission (
    ID int IDENTITY(1,1) PRIMARY KEY,
    OrgID int NOT NULL DEFAULT 0,
    PostID int NOT NULL DEFAULT 0,
    ModularID int NOT NULL DEFAULT 0
);

CREATE TABLE CE_ErpPersuade (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ctid nvarchar(max) NULL,
    rtype nvarchar(max) NULL,
    created datetime NULL,
    con nvarchar(max) NULL,
    verifyuserid int NOT NULL DEFAULT 0,
    applyuserid int NOT NULL DEFAULT 0,
    pstate int NOT NULL DEFAULT 0,
    verifytime datetime NULL,
    backreason nvarchar(max) NULL,
    img nvarchar(max) NULL
);

CREATE TABLE CE_ErpPlaceRegister (
    ID int IDENTITY(1,1) PRIMARY KEY,
    PlactTime datetime NULL,
    DeliveryTime datetime NULL,
    DeliveryCount int NOT NULL DEFAULT 0,
    ReceiveCount int NOT NULL DEFAULT 0,
    OutSid nvarchar(max) NULL,
    FileName nvarchar(max) NULL,
    Memo nvarchar(max) NULL,
    Img nvarchar(max) NULL,
    AddUserId int NOT NULL DEFAULT 0,
    CreateTime datetime NULL,
    PreOutTime datetime NULL,
    Supplier int NOT NULL DEFAULT 0,
    Did nvarchar(max) NULL,
    OutLate int NOT NULL DEFAULT 0,
    Surplus int NOT NULL DEFAULT 0,
    tid nvarchar(max) NULL,
    splitTag nvarchar(max) NULL,
    CurState nvarchar(max) NULL
);

CREATE TABLE CE_ErpPost (
    ID int IDENTITY(1,1) PRIMARY KEY,
    Name nvarchar(max) NULL,
    OrgID int NOT NULL DEFAULT 0,
    Sort int NOT NULL DEFAULT 0,
    DefaultPageModuleID int NOT NULL DEFAULT 0,
    IndexPageReport int NOT NULL DEFAULT 0,
    Code nvarchar(max) NULL,
    OrderAmountLimit int NOT NULL DEFAULT 0,
    OrderDesignLimit int NOT NULL DEFAULT 0,
    DayOrderLimit int NOT NULL DEFAULT 0
);

CREATE TABLE CE_ErpPrintModel (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ParentID int NOT NULL DEFAULT 0,
    Name nvarchar(max) NULL,
    Code nvarchar(max) NULL,
    OldOrder bit NOT NULL DEFAULT 0,
    Path nvarchar(max) NULL DEFAULT '',
    Sort int NOT NULL DEFAULT 0,
    IsDel bit NOT NULL DEFAULT 0,
    Memo nvarchar(max) NULL
);

CREATE TABLE CE_ErpProcessList (
    ID int IDENTITY(1,1) PRIMARY KEY,
    Title nvarchar(max) NULL,
    Con nvarchar(max) NULL,
    CreatedTime datetime NULL,
    CreateUserId int NOT NULL DEFAULT 0,
    OrgId int NOT NULL DEFAULT 0
);

CREATE TABLE CE_ErpProduct (
    ID int IDENTITY(1,1) PRIMARY KEY,
    PCategory int NOT NULL DEFAULT 0,
    PCategoryText nvarchar(max) NULL,
    PSupTypeId nvarchar(max) NULL,
    PSupType nvarchar(max) NULL,
    PTypeId nvarchar(max) NULL,
    PType nvarchar(max) NULL,
    Spu nvarchar(max) NULL,
    PNo nvarchar(max) NULL,
    PName nvarchar(max) NULL,
    ShortName nvarchar(max) NULL,
    PNum nvarchar(max) NULL,
    PMaterial nvarchar(max) NULL,
    PCraft nvarchar(max) NULL,
    IsAutoDistribute int NOT NULL DEFAULT 0,
    IsNeedDesignPrice int NOT NULL DEFAULT 0,
    Chang float NOT NULL DEFAULT 0,
    Kuang float NOT NULL DEFAULT 0,
    Gao float NOT NULL DEFAULT 0,
    ChiCunUnit nvarchar(max) NULL,
    MianJi float NOT NULL DEFAULT 0,
    MianJiUnit nvarchar(max) NULL,
    TiJi float NOT NULL DEFAULT 0,
    TiJiUnit nvarchar(max) NULL,
    Weight float NOT NULL DEFAULT 0,
    WeightUnit nvarchar(max) NULL,
    Color nvarchar(max) NULL,
    Spec nvarchar(max) NULL,
    StockUnit nvarchar(max) NULL,
    LogoPicPath nvarchar(max) NULL,
    PicPath nvarchar(max) NULL,
    JiZunPrice float NOT NULL DEFAULT 0,
    ChengBenPrice float NOT NULL DEFAULT 0,
    DiaoPaiPrice float NOT NULL DEFAULT 0,
    IsLock int NOT NULL DEFAULT 0,
    IsDel int NOT NULL DEFAULT 0,
    Remark nvarchar(max) NULL,
    CreateUid int NOT NULL DEFAULT 0,
    CreateUserName nvarchar(max) NULL,
    CreateTime datetime NULL,
    UpdateUid int NOT NULL DEFAULT 0,
    UpdateUserName nvarchar(max) NULL,
    UpdateTime datetime NULL,
    IsAllDesignerSelect int NOT NULL DEFAULT 0,
    FormJson nvarchar(max) NULL
);

CREATE TABLE CE_ErpProductHour (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ProductID int NOT NULL DEFAULT 0,
    kfTime int NOT NULL DEFAULT 0,
    dsjTime int NOT NULL DEFAULT 0,
    sjzTime int NOT NULL DEFAULT 0,
    xdTime int NOT NULL DEFAULT 0,
    fhTime int NOT NULL DEFAULT 0,
    Material nvarchar(max) NULL,
    Craft nvarchar(max) NULL
);

CREATE TABLE CE_ErpProductPrice (
    ID int IDENTITY(1,1) PRIMARY KEY,
    pClass int NOT NULL DEFAULT 0,
    pClassText nvarchar(max) NULL,
    pType int NOT NULL DEFAULT 0,
    pTypeText nvarchar(max) NULL,
    ws float NOT NULL DEFAULT 0,
    pMaterial nvarchar(max) NULL,
    modifyPrice float NOT NULL DEFAULT 0,
    designPrice float NOT NULL DEFAULT 0
);

CREATE TABLE CE_ErpProfession (
    ID int IDENTITY(1,1) PRIMARY KEY,
    PID int NOT NULL DEFAULT 0,
    Name nvarchar(max) NULL,
    AddTime datetime NULL
);

CREATE TABLE CE_ErpReturnCash (
    ID int IDENTITY(1,1) PRIMARY KEY,
    tid nvarchar(max) NULL,
    rtype nvarchar(max) NULL,
    price float NOT NULL DEFAULT 0,
    created datetime NULL,
    verifytime datetime NULL,
    buyer_nick nvarchar(max) NULL,
    payment float NOT NULL DEFAULT 0,
    returnprice float NOT NULL DEFAULT 0,
    con nvarchar(max) NULL,
    verifyuserid int NOT NULL DEFAULT 0,
    applyuserid int NOT NULL DEFAULT 0,
    cashstate int NOT NULL DEFAULT 0,
    seller_nick nvarchar(max) NULL,
    backreason nvarchar(max) NULL,
    img nvarchar(max) NULL
);

CREATE TABLE CE_ErpSampleCustomer (
    ID int IDENTITY(1,1) PRIMARY KEY,
    buyer_nick nvarchar(max) NULL,
    userId nvarchar(max) NULL,
    phone nvarchar(max) NULL,
    address nvarchar(max) NULL,
    lastbuy_time datetime NULL,
    seller_nick nvarchar(max) NULL,
    lastTid nvarchar(max) NULL,
    shopId int NOT NULL DEFAULT 0
);

CREATE TABLE CE_ErpShop (
    ID int IDENTITY(1,1) PRIMARY KEY,
    UserID int NOT NULL DEFAULT 0,
    ComName nvarchar(max) NULL,
    Leader nvarchar(max) NULL,
    AppSecret nvarchar(max) NULL,
    ShopName nvarchar(max) NULL,
    SName nvarchar(max) NULL,
    ShopType nvarchar(max) NULL,
    State int NOT NULL DEFAULT 0,
    AddTime datetime NULL,
    Summary nvarchar(max) NULL,
    refresh_token nvarchar(max) NULL,
    taobao_user_nick nvarchar(max) NULL,
    taobao_user_id nvarchar(max) NULL,
    isTmc bit NOT NULL DEFAULT 0,
    design_app_id nvarchar(max) NULL,
    design_secret nvarchar(max) NULL,
    orderAudit bit NOT NULL DEFAULT 0
);

CREATE TABLE Ce_ErpSpecialRefund (
    ID int IDENTITY(1,1) PRIMARY KEY,
    refoid nvarchar(max) NULL,
    refxml nvarchar(max) NULL,
    whethernotify int NOT NULL DEFAULT 0
);

CREATE TABLE CE_ErpStayGoods (
    stay_id int IDENTITY(1,1) PRIMARY KEY,
    t_id nvarchar(max) NULL,
    status nvarchar(max) NULL,
    stay_type nvarchar(max) NULL,
    shop_name nvarchar(max) NULL,
    wangwang nvarchar(max) NULL,
    creata_time datetime NULL,
    create_u_name nvarchar(max) NULL,
    audit_type int NOT NULL DEFAULT 0,
    create_u_id int NOT NULL DEFAULT 0,
    audit_u_id int NOT NULL DEFAULT 0,
    audit_u_name nvarchar(max) NULL,
    audit_time datetime NULL,
    audit_text nvarchar(max) NULL,
    product_id int NOT NULL DEFAULT 0
);

CREATE TABLE CE_ErpSukuraData (
    ID int IDENTITY(1,1) PRIMARY KEY,
    tid nvarchar(max) NULL,
    json nvarchar(max) NULL,
    type int NOT NULL DEFAULT 0
);

CREATE TABLE CE_ErpSupplier (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ComName nvarchar(max) NULL,
    Leader nvarchar(max) NULL,
    SType nvarchar(max) NULL,
    Phone nvarchar(max) NULL,
    Address nvarchar(max) NULL,
    Summary nvarchar(max) NULL,
    AddTime datetime NULL,
    BSort int NOT NULL DEFAULT 0,
    IsAfterSale int NOT NULL DEFAULT 0,
    IsClose int NOT NULL DEFAULT 0,
    XianhuoMemo nvarchar(max) NULL
);

CREATE TABLE CE_ErpSupplierProduct (
    ID int IDENTITY(1,1) PRIMARY KEY,
    SupplierID int NOT NULL DEFAULT 0,
    ProductID int NOT NULL DEFAULT 0,
    ProductCrafts nvarchar(max) NULL,
    MinNum int NOT NULL DEFAULT 0,
    MaxNum int NOT NULL DEFAULT 0,
    Area nvarchar(max) NULL,
    SizeL float NOT NULL DEFAULT 0,
    SizeW float NOT NULL DEFAULT 0,
    Bsort int NOT NULL DEFAULT 0,
    Crafts nvarchar(max) NULL,
    ProductText nvarchar(max) NULL,
    ProductIds nvarchar(max) NULL
);

CREATE TABLE CE_ErpTmcLog (
    ID int IDENTITY(1,1) PRIMARY KEY,
    tmctime datetime NULL,
    tmctype nvarchar(max) NULL,
    tmccon nvarchar(max) NULL
);

CREATE TABLE CE_ErpToManagement (
    tid nvarchar(100) NOT NULL PRIMARY KEY,
    ctid nvarchar(max) NULL,
    type int NOT NULL DEFAULT 0
);

CREATE TABLE CE_ErpTrade (
    tid nvarchar(100) NOT NULL PRIMARY KEY,
    status nvarchar(max) NULL,
    type nvarchar(max) NULL,
    num float NOT NULL DEFAULT 0,
    price float NOT NULL DEFAULT 0,
    discount_fee float NOT NULL DEFAULT 0,
    total_fee float NOT NULL DEFAULT 0,
    create_time datetime NULL,
    created datetime NULL,
    pay_time datetime NULL,
    modified datetime NULL,
    end_time datetime NULL,
    buyer_nick nvarchar(max) NULL,
    step_trade_status nvarchar(max) NULL,
    step_paid_fee float NOT NULL DEFAULT 0,
    shipping_type nvarchar(max) NULL,
    adjust_fee float NOT NULL DEFAULT 0,
    trade_from nvarchar(max) NULL,
    seller_flag nvarchar(max) NULL,
    seller_nick nvarchar(max) NULL,
    payment float NOT NULL DEFAULT 0,
    seller_rate bit NOT NULL DEFAULT 0,
    post_fee float NOT NULL DEFAULT 0,
    receiver_name nvarchar(max) NULL,
    receiver_country nvarchar(max) NULL,
    receiver_state nvarchar(max) NULL,
    receiver_city nvarchar(max) NULL,
    receiver_town nvarchar(max) NULL,
    receiver_district nvarchar(max) NULL,
    receiver_address nvarchar(max) NULL,
    receiver_zip nvarchar(max) NULL,
    receiver_mobile nvarchar(max) NULL,
    receiver_phone nvarchar(max) NULL,
    consign_time datetime NULL,
    received_payment float NOT NULL DEFAULT 0,
    delivery_time datetime NULL,
    collect_time datetime NULL,
    sign_time datetime NULL,
    buyer_message nvarchar(max) NULL,
    buyer_memo nvarchar(max) NULL,
    seller_memo nvarchar(max) NULL,
    posCode nvarchar(max) NULL,
    buyer_id nvarchar(max) NULL,
    IsNew bit NOT NULL DEFAULT 0,
    unrefundedAmount float NOT NULL DEFAULT 0,
    orderFrom int NOT NULL DEFAULT 0,
    orderType int NOT NULL DEFAULT 0,
    confirmTime datetime NULL
);

CREATE TABLE Ce_ErpTradeAfterSaleExtend (
    ID int IDENTITY(1,1) PRIMARY KEY,
    tid nvarchar(max) NULL,
    RefundFees nvarchar(max) NULL,
    AfterSaleBackImg nvarchar(max) NULL,
    IsComplain int NOT NULL DEFAULT 0,
    IsBad int NOT NULL DEFAULT 0,
    AfterSalSend int NOT NULL DEFAULT 0,
    ExpressNo nvarchar(max) NULL,
    VerifyStates nvarchar(max) NULL,
    IsOriginal bit NOT NULL DEFAULT 0,
    TextResult nvarchar(max) NULL,
    diffResultPrice float NOT NULL DEFAULT 0,
    diffPhysical nvarchar(max) NULL,
    supplierResponsible nvarchar(max) NULL
);

CREATE TABLE Ce_ErpTradeAfterSaleLog (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ResponsibleId int NOT NULL DEFAULT 0,
    tid nvarchar(max) NULL,
    Con nvarchar(max) NULL,
    UserId int NOT NULL DEFAULT 0,
    createdTime datetime NULL,
    Type int NOT NULL DEFAULT 0,
    AfterSaleBackReason nvarchar(max) NULL,
    AfterSaleBackImg nvarchar(max) NULL
);

CREATE TABLE CE_ErpTradeCell (
    ctid nvarchar(100) NOT NULL PRIMARY KEY,
    ID int IDENTITY(1,1) NOT NULL UNIQUE,
    tid nvarchar(max) NULL,
    seller_memo nvarchar(max) NULL,
    DesignUserId int NOT NULL DEFAULT 0,
    OrderState int NOT NULL DEFAULT 0,
    CustomerUserId int NOT NULL DEFAULT 0,
    IsUrgency bit NOT NULL DEFAULT 0,
    IsRefund int NOT NULL DEFAULT 0,
    IsReturn int NOT NULL DEFAULT 0,
    IsNeedBill int NOT NULL DEFAULT 0,
    SupplierId int NOT NULL DEFAULT 0,
    DeliveryAddress nvarchar(max) NULL,
    CallTimes int NOT NULL DEFAULT 0,
    NoteTimes int NOT NULL DEFAULT 0,
    OvertimeUserId float NOT NULL DEFAULT 0,
    UnusualTag int NOT NULL DEFAULT 0,
    UnusualCon nvarchar(max) NULL,
    ReturnReason nvarchar(max) NULL,
    MemoOpt int NOT NULL DEFAULT 0,
    AfterSaleTime datetime NULL,
    AfterSaleUserId int NOT NULL DEFAULT 0,
    AfterSaleReason nvarchar(max) NULL,
    PlaceUserId int NOT NULL DEFAULT 0,
    AfterSaleState int NOT NULL DEFAULT 0,
    AfterSaleMethod nvarchar(max) NULL,
    AfterSaleMemo nvarchar(max) NULL,
    AfterSaleResponsible nvarchar(max) NULL,
    DeductFee float NOT NULL DEFAULT 0,
    RefundFee float NOT NULL DEFAULT 0,
    HandleTime datetime NULL,
    IsHaveNewOrder int NOT NULL DEFAULT 0,
    ResponsibleUserId nvarchar(max) NULL,
    ptid nvarchar(max) NULL,
    IsPreDelivery int NOT NULL DEFAULT 0,
    IsSample int NOT NULL DEFAULT 0,
    ProductId int NOT NULL DEFAULT 0,
    WaitDesignTime datetime NULL,
    StartDesignTime datetime NULL,
    FinishDesignTime datetime NULL,
    FinishPlaceTime datetime NULL,
    FinishDeliveryTime datetime NULL,
    DesignSelfMemo nvarchar(max) NULL,
    DesignPrice float NOT NULL DEFAULT 0,
    Material nvarchar(max) NULL,
    Craft nvarchar(max) NULL,
    ProductSize nvarchar(max) NULL,
    ProductCount nvarchar(max) NULL,
    UnusualTime datetime NULL,
    IsAutoDispatch bit NOT NULL DEFAULT 0,
    IsVerifyToSupplier bit NOT NULL DEFAULT 0,
    CustomerMemo nvarchar(max) NULL,
    payment float NOT NULL DEFAULT 0,
    OutSid nvarchar(max) NULL,
    FinishAfterSaleTime datetime NULL,
    AfterSalePreTime datetime NULL,
    AfterSalePayment float NOT NULL DEFAULT 0,
    ShopId int NOT NULL DEFAULT 0,
    SplitTag nvarchar(max) NULL,
    isAfterSaleOrder int NOT NULL DEFAULT 0,
    isDianziOrder int NOT NULL DEFAULT 0,
    LastBillCpCode nvarchar(max) NULL,
    LastBillWaybillCode nvarchar(max) NULL,
    pay_time datetime NULL,
    IsSF int NOT NULL DEFAULT 0,
    IsXianHuo int NOT NULL DEFAULT 0,
    ReturnTime datetime NULL,
    OtherMemo nvarchar(max) NULL,
    AfterSaleBackReason nvarchar(max) NULL,
    CheckMemo nvarchar(max) NULL,
    IsOldCustomer int NOT NULL DEFAULT 0,
    IsSupplierRefund int NOT NULL DEFAULT 0,
    IsReadTag int NOT NULL DEFAULT 0,
    AfterSaleMemoType nvarchar(max) NULL,
    UrgencyTime datetime NULL,
    IsOffLineOrder int NOT NULL DEFAULT 0,
    PayProofImg nvarchar(max) NULL,
    wechatTag int NOT NULL DEFAULT 0,
    MakeSupplier nvarchar(max) NULL,
    AfterSaleSupplierImg nvarchar(max) NULL,
    AfterSaleResSupId int NOT NULL DEFAULT 0,
    AfterSaleSupplierState int NOT NULL DEFAULT 0,
    AfterSaleSupplierMemo nvarchar(max) NULL,
    IsOldCustomerMore int NOT NULL DEFAULT 0,
    IsGift int NOT NULL DEFAULT 0,
    OldCustomerTime datetime NULL,
    IsSendGift int NOT NULL DEFAULT 0,
    ParentProfessionId int NOT NULL DEFAULT 0,
    ProfessionId int NOT NULL DEFAULT 0,
    IsAddWechat int NOT NULL DEFAULT 0,
    supRefundType nvarchar(max) NULL,
    IsArbitrate int NOT NULL DEFAULT 0,
    FileMd5 nvarchar(max) NULL,
    CheckOrderTime datetime NULL,
    ReturnUserType int NOT NULL DEFAULT 0,
    DispatchSort int NOT NULL DEFAULT 0,
    OrderSn nvarchar(max) NULL,
    ParentSplitNo nvarchar(max) NULL
);

CREATE TABLE Ce_ErpTradeCellExtend (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ctid nvarchar(max) NULL,
    SupState int NOT NULL DEFAULT 0,
    payment_cyt float NOT NULL DEFAULT 0,
    urgentCharge float NOT NULL DEFAULT 0,
    spu_id nvarchar(max) NULL,
    modExpressCom nvarchar(max) NULL,
    modExpressNo nvarchar(max) NULL,
    readMod int NOT NULL DEFAULT 0,
    returnVisit int NOT NULL DEFAULT 0,
    predictFinishDesignTime datetime NULL,
    predictFinishPlaceTime datetime NULL,
    predictFinishSendTime datetime NULL,
    cate1 nvarchar(max) NULL,
    cate2 nvarchar(max) NULL,
    scene nvarchar(max) NULL,
    material nvarchar(max) NULL,
    offerAmount float NOT NULL DEFAULT 0,
    numbers int NOT NULL DEFAULT 0,
    typeScene nvarchar(max) NULL,
    opScene nvarchar(max) NULL,
    craft nvarchar(max) NULL,
    numberType nvarchar(max) NULL,
    cate1Id nvarchar(max) NULL,
    cate2Id nvarchar(max) NULL,
    cate3Id nvarchar(max) NULL,
    sceneId nvarchar(max) NULL,
    typeSceneId nvarchar(max) NULL,
    opSceneId nvarchar(max) NULL,
    materialId nvarchar(max) NULL,
    width float NOT NULL DEFAULT 0,
    height float NOT NULL DEFAULT 0,
    length float NOT NULL DEFAULT 0,
    recSize nvarchar(max) NULL,
    sizeUnit nvarchar(max) NULL,
    numberUnit nvarchar(max) NULL,
    orderFrom int NOT NULL DEFAULT 0,
    quantity int NOT NULL DEFAULT 0,
    discountAmount float NOT NULL DEFAULT 0,
    differentAmount float NOT NULL DEFAULT 0,
    differentSplitNo nvarchar(max) NULL,
    orderType int NOT NULL DEFAULT 0,
    parentOrderSn nvarchar(max) NULL
);

CREATE TABLE CE_ErpTradeLog (
    ID int IDENTITY(1,1) PRIMARY KEY,
    tid nvarchar(max) NULL,
    OrderState int NOT NULL DEFAULT 0,
    UserId int NOT NULL DEFAULT 0,
    OperateTime datetime NULL,
    Con nvarchar(max) NULL,
    AfterSaleState int NOT NULL DEFAULT 0
);

CREATE TABLE CE_ErpTradeOrder (
    oid nvarchar(100) NOT NULL PRIMARY KEY,
    tid nvarchar(max) NULL,
    buyer_nick nvarchar(max) NULL,
    refund_status nvarchar(max) NULL,
    buyer_rate bit NOT NULL DEFAULT 0,
    seller_rate bit NOT NULL DEFAULT 0,
    seller_type nvarchar(max) NULL,
    status nvarchar(max) NULL,
    title nvarchar(max) NULL,
    price float NOT NULL DEFAULT 0,
    num float NOT NULL DEFAULT 0,
    total_fee float NOT NULL DEFAULT 0,
    payment float NOT NULL DEFAULT 0,
    discount_fee float NOT NULL DEFAULT 0,
    adjust_fee float NOT NULL DEFAULT 0,
    is_oversold bit NOT NULL DEFAULT 0,
    store_code nvarchar(max) NULL,
    sku_id nvarchar(max) NULL,
    sku_properties_name nvarchar(max) NULL,
    is_sh_ship bit NOT NULL DEFAULT 0,
    divide_order_fee float NOT NULL DEFAULT 0,
    pic_path nvarchar(max) NULL,
    bagSize nvarchar(max) NULL,
    bagCount nvarchar(max) NULL,
    bagName nvarchar(max) NULL,
    bagRealCount int NOT NULL DEFAULT 0,
    isBagOrder int NOT NULL DEFAULT 0,
    spu_id nvarchar(max) NULL
);

CREATE TABLE CE_ErpTradeRefund (
    refund_id nvarchar(100) NOT NULL PRIMARY KEY,
    oid nvarchar(max) NULL,
    tid nvarchar(max) NULL,
    total_fee nvarchar(max) NULL,
    buyer_nick nvarchar(max) NULL,
    seller_nick nvarchar(max) NULL,
    created datetime NULL,
    modified datetime NULL,
    order_status nvarchar(max) NULL,
    status nvarchar(max) NULL,
    good_status nvarchar(max) NULL,
    has_good_return bit NOT NULL DEFAULT 0,
    refund_fee nvarchar(max) NULL,
    payment nvarchar(max) NULL,
    reason nvarchar(max) NULL,
    describe nvarchar(max) NULL,
    refund_phase nvarchar(max) NULL,
    ResponsibleUserId nvarchar(max) NULL,
    RefundState int NOT NULL DEFAULT 0,
    ResponsibleUserName nvarchar(max) NULL,
    Memo nvarchar(max) NULL,
    IsPartRefund int NOT NULL DEFAULT 0,
    refundDesc nvarchar(max) NULL,
    buyer_id nvarchar(max) NULL
);

CREATE TABLE CE_ErpTradeResponsible (
    ID int IDENTITY(1,1) PRIMARY KEY,
    tid nvarchar(max) NULL,
    UserId int NOT NULL DEFAULT 0,
    VerifyState int NOT NULL DEFAULT 0,
    VerifyTime datetime NULL,
    createdTime datetime NULL,
    IsArbitrate int NOT NULL DEFAULT 0,
    IsSup int NOT NULL DEFAULT 0,
    IsFlow int NOT NULL DEFAULT 0,
    ArbitradeMemo nvarchar(max) NULL,
    BackNum int NOT NULL DEFAULT 0,
    RefundFee float NOT NULL DEFAULT 0
);

CREATE TABLE CE_ErpTradeSample (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ctid nvarchar(max) NULL,
    ReceiveDate datetime NULL,
    AdvanceFee float NOT NULL DEFAULT 0,
    Refund float NOT NULL DEFAULT 0,
    Commission float NOT NULL DEFAULT 0,
    ServiceFee float NOT NULL DEFAULT 0,
    LogisticsFee float NOT NULL DEFAULT 0,
    SampleDate datetime NULL,
    SampleUserId int NOT NULL DEFAULT 0
);

CREATE TABLE CE_ErpTradeSpu (
    ID int IDENTITY(1,1) PRIMARY KEY,
    createTime datetime NULL,
    spuId nvarchar(max) NULL,
    tid nvarchar(max) NULL,
    category nvarchar(max) NULL,
    serialNumber nvarchar(max) NULL,
    operate nvarchar(max) NULL,
    designer nvarchar(max) NULL,
    atta nvarchar(max) NULL,
    shopId int NOT NULL DEFAULT 0,
    upTime datetime NULL,
    isSync bit NOT NULL DEFAULT 0,
    message nvarchar(max) NULL
);

CREATE TABLE CE_ErpUser (
    ID int IDENTITY(1,1) PRIMARY KEY,
    InfoID int NOT NULL DEFAULT 0,
    Account nvarchar(max) NULL,
    PassWord nvarchar(max) NULL,
    CreateTime datetime NULL,
    PreLoginTime datetime NULL,
    CurLoginTime datetime NULL,
    LoginIP nvarchar(max) NULL,
    Ticket nvarchar(max) NULL,
    State int NOT NULL DEFAULT 0,
    Station nvarchar(max) NULL,
    Name nvarchar(max) NULL,
    isApp int NOT NULL DEFAULT 0,
    Code nvarchar(max) NULL,
    isOpen bit NOT NULL DEFAULT 0,
    pemShop nvarchar(max) NULL,
    pemDesign nvarchar(max) NULL,
    pemVend nvarchar(max) NULL,
    IsMultiLogin int NOT NULL DEFAULT 0,
    OnDutyTime datetime NULL,
    TeamIds nvarchar(max) NULL,
    TeamNames nvarchar(max) NULL,
    OffDutyTime datetime NULL,
    pemExpress nvarchar(max) NULL,
    ManageOrgIds nvarchar(max) NULL,
    personid int NOT NULL DEFAULT 0
);

CREATE TABLE CE_ErpUserInfo (
    ID int IDENTITY(1,1) PRIMARY KEY,
    NickName nvarchar(max) NULL,
    Picture nvarchar(max) NULL,
    Sex nvarchar(max) NULL,
    Mobile nvarchar(max) NULL,
    Mobile2 nvarchar(max) NULL,
    Phone nvarchar(max) NULL,
    Email nvarchar(max) NULL,
    CarNumber nvarchar(max) NULL,
    IdentityCard nvarchar(max) NULL,
    Party nvarchar(max) NULL,
    Address nvarchar(max) NULL,
    BirthDay datetime NULL,
    EnterTime datetime NULL,
    LeaveTime datetime NULL,
    isDel bit NOT NULL DEFAULT 0,
    State int NOT NULL DEFAULT 0,
    Tb nvarchar(max) NULL,
    Pdd nvarchar(max) NULL,
    Jd nvarchar(max) NULL,
    Ali nvarchar(max) NULL,
    Ding nvarchar(max) NULL,
    OnDuty int NOT NULL DEFAULT 0,
    DayOrderReceive int NOT NULL DEFAULT 0,
    DayOrderPer float NOT NULL DEFAULT 0,
    BeOnDuty int NOT NULL DEFAULT 0,
    NoFinish int NOT NULL DEFAULT 0,
    Total int NOT NULL DEFAULT 0,
    Finalization int NOT NULL DEFAULT 0,
    code nvarchar(max) NULL,
    isopen bit NOT NULL DEFAULT 0
);

CREATE TABLE CE_ErpUserPost (
    ID int IDENTITY(1,1) PRIMARY KEY,
    UserID int NOT NULL DEFAULT 0,
    OrgID int NOT NULL DEFAULT 0,
    PostID int NOT NULL DEFAULT 0
);

CREATE TABLE CE_ErpZhangDan (
    ID int IDENTITY(1,1) PRIMARY KEY,
    tid nvarchar(max) NULL,
    num int NOT NULL DEFAULT 0,
    price float NOT NULL DEFAULT 0,
    total float NOT NULL DEFAULT 0,
    batchNo nvarchar(max) NULL,
    logistics nvarchar(max) NULL,
    logisticsNo nvarchar(max) NULL,
    logisticsAmount float NOT NULL DEFAULT 0,
    weight float NOT NULL DEFAULT 0,
    fileName nvarchar(max) NULL,
    province nvarchar(max) NULL,
    supplierName nvarchar(max) NULL,
    unusual nvarchar(max) NULL,
    explain nvarchar(max) NULL,
    importDate datetime NULL,
    accountedDate datetime NULL,
    importUserId int NOT NULL DEFAULT 0,
    shopId int NOT NULL DEFAULT 0,
    state int NOT NULL DEFAULT 0,
    finishDate datetime NULL
);

CREATE TABLE CE_Withdraw (
    tid nvarchar(100) NOT NULL PRIMARY KEY,
    userid int NOT NULL DEFAULT 0,
    providerid nvarchar(max) NULL,
    creationtime datetime NULL,
    acknowledgingtime datetime NULL,
    status int NOT NULL DEFAULT 0
);

CREATE TABLE LogOperate (
    id nvarchar(100) NOT NULL PRIMARY KEY,
    operate_ip nvarchar(max) NULL,
    operate_page nvarchar(max) NULL,
    create_time datetime NULL,
    create_uid int NOT NULL DEFAULT 0,
    user_name nvarchar(max) NULL
);

CREATE TABLE Log_Login (
    id nvarchar(100) NOT NULL PRIMARY KEY,
    user_name nvarchar(max) NULL,
    login_ip nvarchar(max) NULL,
    is_success int NOT NULL DEFAULT 0,
    err_msg nvarchar(max) NULL,
    login_time datetime NULL
);

CREATE TABLE SiteInfo (
    id nvarchar(100) NOT NULL PRIMARY KEY,
    site_title nvarchar(max) NULL,
    web_domain nvarchar(max) NULL,
    open_ip_white_list int NOT NULL DEFAULT 0,
    ip_white_list nvarchar(max) NULL,
    remark nvarchar(max) NULL
);

CREATE TABLE SupplierLog (
    ID int IDENTITY(1,1) PRIMARY KEY,
    UserID int NOT NULL DEFAULT 0,
    UserName nvarchar(max) NULL,
    OldContent nvarchar(max) NULL,
    NewContent nvarchar(max) NULL,
    ModifyTime datetime NULL
);

CREATE TABLE S_ConcealType (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ParentID int NOT NULL DEFAULT 0,
    Name nvarchar(max) NULL,
    Code nvarchar(max) NULL,
    OldOrder bit NOT NULL DEFAULT 0,
    Path nvarchar(max) NULL DEFAULT '',
    Sort int NOT NULL DEFAULT 0,
    IsDel bit NOT NULL DEFAULT 0,
    Memo nvarchar(max) NULL
);

CREATE TABLE S_User (
    ID int IDENTITY(1,1) PRIMARY KEY,
    lgName nvarchar(max) NULL,
    NickName nvarchar(max) NULL,
    RealName nvarchar(max) NULL,
    Mobile nvarchar(max) NULL,
    lgPwd nvarchar(max) NULL,
    UserPic nvarchar(max) NULL,
    miniopenid nvarchar(max) NULL,
    openid nvarchar(max) NULL,
    unionid nvarchar(max) NULL,
    Sex int NOT NULL DEFAULT 0,
    LoginIP nvarchar(max) NULL,
    State int NOT NULL DEFAULT 0,
    ExpertID int NOT NULL DEFAULT 0,
    AddTime datetime NULL,
    UserName nvarchar(max) NULL,
    Email nvarchar(max) NULL,
    PassWord nvarchar(max) NULL,
    Ticket nvarchar(max) NULL,
    usermoney float NOT NULL DEFAULT 0
);

CREATE TABLE S_ZcItem (
    ID int IDENTITY(1,1) PRIMARY KEY,
    UserID int NOT NULL DEFAULT 0,
    Name nvarchar(max) NULL,
    Code nvarchar(max) NULL,
    Model nvarchar(max) NULL,
    Dept nvarchar(max) NULL,
    GetTime datetime NULL,
    LastTerm datetime NULL,
    State int NOT NULL DEFAULT 0,
    AddTime datetime NULL,
    Amount float NOT NULL DEFAULT 0
);

CREATE TABLE X_Log (
    ID int IDENTITY(1,1) PRIMARY KEY,
    UserID int NOT NULL DEFAULT 0,
    Url nvarchar(max) NULL,
    IpAddress nvarchar(max) NULL,
    Msg nvarchar(max) NULL,
    AddTime datetime NULL
);

CREATE TABLE X_Modular (
    ID int IDENTITY(1,1) PRIMARY KEY,
    Url nvarchar(max) NULL,
    Tag nvarchar(max) NULL,
    isOperate bit NOT NULL DEFAULT 0,
    Icon nvarchar(max) NULL,
    ParentID int NOT NULL DEFAULT 0,
    Name nvarchar(max) NULL,
    Code nvarchar(max) NULL,
    OldOrder bit NOT NULL DEFAULT 0,
    Path nvarchar(max) NULL DEFAULT '',
    Sort int NOT NULL DEFAULT 0,
    IsDel bit NOT NULL DEFAULT 0,
    Memo nvarchar(max) NULL,
    ordernum int NOT NULL DEFAULT 0
);

CREATE TABLE X_Permission (
    ID int IDENTITY(1,1) PRIMARY KEY,
    OrgID int NOT NULL DEFAULT 0,
    UserID int NOT NULL DEFAULT 0,
    ModularID int NOT NULL DEFAULT 0
);

CREATE TABLE X_User (
    ID int IDENTITY(1,1) PRIMARY KEY,
    RoleID int NOT NULL DEFAULT 0,
    Account nvarchar(max) NULL,
    PassWord nvarchar(max) NULL,
    CreateTime datetime NULL,
    PreLoginTime datetime NULL,
    CurLoginTime datetime NULL,
    LoginIP nvarchar(max) NULL,
    Ticket nvarchar(max) NULL,
    State int NOT NULL DEFAULT 0,
    Station nvarchar(max) NULL,
    PersonID int NOT NULL DEFAULT 0
);

-- Tables that only raw SQL names.
CREATE TABLE lc_user (
    ID int IDENTITY(1,1) PRIMARY KEY,
    UserName nvarchar(max) NULL,
    NickName nvarchar(max) NULL,
    Mobile nvarchar(max) NULL,
    Email nvarchar(max) NULL,
    PassWord nvarchar(max) NULL
);

CREATE TABLE LC_SysRoleToResource (
    ID int IDENTITY(1,1) PRIMARY KEY,
    RoleID int NOT NULL DEFAULT 0,
    ResCode nvarchar(max) NULL
);

CREATE TABLE S_BuChaJia (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ctid nvarchar(max) NULL,
    addtime datetime NULL
);

CREATE TABLE ce_erpperson (
    ID int IDENTITY(1,1) PRIMARY KEY,
    Code nvarchar(max) NULL
);

CREATE TABLE ce_erppersonpost (
    ID int IDENTITY(1,1) PRIMARY KEY,
    PersonID int NOT NULL DEFAULT 0
);

-- Counters behind sp_getgencode / sp_getgencode2 (kind 1 and 2) and gf_GetHid.
CREATE TABLE Sys_GenCode (
    kind int NOT NULL DEFAULT 0,
    tag nvarchar(50) NOT NULL,
    prefix nvarchar(50) NOT NULL,
    num int NOT NULL DEFAULT 0
);

CREATE TABLE Sys_Hid (
    compid nvarchar(10) NOT NULL,
    hid nvarchar(10) NOT NULL,
    indate nvarchar(10) NOT NULL,
    num int NOT NULL DEFAULT 0
);

-- Verification codes that sp_SendSms stores for the SMS sender (an outside service) to send.
CREATE TABLE Sys_SmsVerify (
    ID int IDENTITY(1,1) PRIMARY KEY,
    UserID int NOT NULL DEFAULT 0,
    Mobile nvarchar(20) NULL,
    VerifyCode nvarchar(10) NULL,
    AddTime datetime NULL
);
GO

CREATE VIEW view_erppermission AS
SELECT p.ID AS PermissionID, p.OrgID, p.PostID, p.ModularID, m.Name, m.Code, m.Tag, m.Url, m.Icon,
       m.ParentID, m.isOperate AS IsOperate, m.IsDel, m.Sort
FROM CE_ErpPermission p INNER JOIN CE_ErpModular m ON m.ID = p.ModularID
GO

CREATE VIEW view_permission AS
SELECT p.ID AS PermissionID, p.OrgID, p.UserID, p.ModularID, m.Name, m.Code, m.Tag, m.Url, m.Icon,
       m.ParentID, m.isOperate AS IsOperate, m.IsDel, m.Sort
FROM X_Permission p INNER JOIN X_Modular m ON m.ID = p.ModularID
GO

CREATE VIEW view_ErpUser AS
SELECT u.ID AS id, i.OnDuty
FROM CE_ErpUser u INNER JOIN CE_ErpUserInfo i ON i.ID = u.InfoID
GO

-- The next code for a tag and prefix: prefix + tag + the counter in @codelen digits.
CREATE PROCEDURE sp_getgencode
    @tag varchar(20), @prefix varchar(20), @codelen int, @otag varchar(50) OUTPUT
AS
BEGIN
    DECLARE @num int;
    SELECT @num = num FROM Sys_GenCode WHERE kind = 1 AND tag = @tag AND prefix = @prefix;
    IF @num IS NULL
    BEGIN
        SET @num = 1;
        INSERT INTO Sys_GenCode (kind, tag, prefix, num) VALUES (1, @tag, @prefix, 1);
    END
    ELSE
    BEGIN
        SET @num = @num + 1;
        UPDATE Sys_GenCode SET num = @num WHERE kind = 1 AND tag = @tag AND prefix = @prefix;
    END
    SET @otag = @prefix + @tag + RIGHT(REPLICATE('0', @codelen) + CONVERT(varchar(20), @num), @codelen);
END
GO

-- As sp_getgencode, on a counter of its own.
CREATE PROCEDURE sp_getgencode2
    @tag varchar(20), @prefix varchar(20), @codelen int, @otag varchar(50) OUTPUT
AS
BEGIN
    DECLARE @num int;
    SELECT @num = num FROM Sys_GenCode WHERE kind = 2 AND tag = @tag AND prefix = @prefix;
    IF @num IS NULL
    BEGIN
        SET @num = 1;
        INSERT INTO Sys_GenCode (kind, tag, prefix, num) VALUES (2, @tag, @prefix, 1);
    END
    ELSE
    BEGIN
        SET @num = @num + 1;
        UPDATE Sys_GenCode SET num = @num WHERE kind = 2 AND tag = @tag AND prefix = @prefix;
    END
    SET @otag = @prefix + @tag + RIGHT(REPLICATE('0', @codelen) + CONVERT(varchar(20), @num), @codelen);
END
GO

-- The next serial for a company, tag and prefix: prefix + tag + 4 digits; the counter moves on
-- only when @inupd is 'yes'.
CREATE PROCEDURE gf_GetHid
    @compid nvarchar(10), @ls_hid nvarchar(10), @indate nvarchar(10), @inupd nvarchar(10), @ls_rhid varchar(20) OUTPUT
AS
BEGIN
    DECLARE @num int;
    SELECT @num = num FROM Sys_Hid WHERE compid = @compid AND hid = @ls_hid AND indate = @indate;
    IF @num IS NULL
    BEGIN
        SET @num = 1;
        IF @inupd = 'yes'
            INSERT INTO Sys_Hid (compid, hid, indate, num) VALUES (@compid, @ls_hid, @indate, 1);
    END
    ELSE
    BEGIN
        SET @num = @num + 1;
        IF @inupd = 'yes'
            UPDATE Sys_Hid SET num = @num WHERE compid = @compid AND hid = @ls_hid AND indate = @indate;
    END
    SET @ls_rhid = @indate + @ls_hid + RIGHT('0000' + CONVERT(varchar(10), @num), 4);
END
GO

-- Stores the code for the user's mobile; an SMS sender (an outside service) reads and sends it.
CREATE PROCEDURE sp_SendSms
    @userId int, @mobile varchar(20), @verifyCode varchar(10), @errMsg varchar(100) OUTPUT
AS
BEGIN
    INSERT INTO Sys_SmsVerify (UserID, Mobile, VerifyCode, AddTime) VALUES (@userId, @mobile, @verifyCode, GETDATE());
    SET @errMsg = '';
END
GO

-- Sets the user's mobile when the code stored for it matches; else a message.
CREATE PROCEDURE sp_VerifyMobile
    @userId int, @mobile varchar(20), @verifyCode varchar(10), @errMsg varchar(100) OUTPUT
AS
BEGIN
    IF EXISTS (SELECT 1 FROM Sys_SmsVerify WHERE UserID = @userId AND Mobile = @mobile AND VerifyCode = @verifyCode)
    BEGIN
        UPDATE S_User SET Mobile = @mobile WHERE ID = @userId;
        SET @errMsg = '';
    END
    ELSE
        SET @errMsg = 'verify code is wrong';
END
GO
