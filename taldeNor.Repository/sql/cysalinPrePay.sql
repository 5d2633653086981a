-- cysalinPrePay: prepayment records under the five-part key. No primary key: ChekMaxPrePayNo
-- counts the rows under one full key to find a duplicate, so the table must be able to hold one.
CREATE TABLE cysalinPrePay
(
    cysalinYear          int            NOT NULL,
    cysalinApplyNo       int            NOT NULL,
    cysalinDecideNo      int            NOT NULL,
    cysalinPrePayYear    int            NOT NULL,
    cysalinPrePayNo      int            NOT NULL,
    cysalinMarkDate      datetime       NULL,
    cysalinMarkUnitNo    nvarchar(20)   NULL,
    cysalinMarkUserNo    nvarchar(20)   NULL,
    cysalinWorkUnitNo    nvarchar(20)   NULL,
    cysalinWorkUserNo    nvarchar(20)   NULL,
    cysalinMoney         decimal(18,2)  NULL,
    cysalinMemo          nvarchar(500)  NULL,
    cysalinSubMemo       nvarchar(500)  NULL,
    cysalinCreateDTime   datetime       NULL,
    cysalinCreateUser    nvarchar(20)   NULL,
    cysalinModifyDTime   datetime       NULL,
    cysalinModifyUser    nvarchar(20)   NULL,
    cysalinPassFlag      nvarchar(1)    NULL,
    cysalinPassDTime     datetime       NULL,
    cysalinPassUser      nvarchar(20)   NULL,
    cysalinProdVisaKind  nvarchar(10)   NULL,
    isEtcPayment         nvarchar(1)    NULL,
    cysalinGroupNo       nvarchar(20)   NULL,
    cysalinEtcPayWordNum nvarchar(50)   NULL
);
