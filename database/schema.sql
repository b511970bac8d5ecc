-- MariaDB schema of the data layer: one table per entity, columns named as the DTO properties.

CREATE TABLE IF NOT EXISTS empresa (
    CodEmpr INT AUTO_INCREMENT PRIMARY KEY,
    CNPJEmpr VARCHAR(20),
    RazaoEmpr VARCHAR(150),
    NReduzEmpr VARCHAR(60),
    Tel1Empr VARCHAR(20),
    LogrEndEmpr VARCHAR(150),
    NumEndEmpr VARCHAR(10),
    ComplEndEmpr VARCHAR(60),
    BairroEndEmpr VARCHAR(60),
    CidadeEndEmpr VARCHAR(60),
    CodUFEmpr VARCHAR(2),
    CEPEmpr VARCHAR(9),
    EmailEmpr VARCHAR(150),
    FlagAtivoEmpr INT,
    FlagMatriz INT,
    CodEmprMatriz INT,
    QtdUsers INT,
    DtHrCadEmpr DATETIME,
    PrecoPadraoKm DOUBLE,
    ServidorSmtp VARCHAR(150),
    Porta INT,
    HabilitaSsl TINYINT(1),
    UsuarioAutenticacao VARCHAR(150),
    SenhaAutenticacao VARCHAR(150)
);

CREATE TABLE IF NOT EXISTS perfil (
    CodPerfil INT AUTO_INCREMENT PRIMARY KEY,
    NomPerfil VARCHAR(60),
    FlagAtivoPerfil INT,
    DtHrCadPerfil DATETIME
);

-- Profile 1 is the one the BLL reserves for "all profiles" (FuncionarioBLL adds no profile filter for it).
INSERT IGNORE INTO perfil (CodPerfil, NomPerfil, FlagAtivoPerfil, DtHrCadPerfil) VALUES (1, 'Administrador', 1, NOW());

CREATE TABLE IF NOT EXISTS usuario (
    CodUsu INT AUTO_INCREMENT PRIMARY KEY,
    CodEmpr INT,
    CodPerfil INT,
    LoginUsu VARCHAR(60),
    SenhaUsu VARCHAR(100) COLLATE utf8mb4_bin,
    DtInclusaoUsu DATETIME,
    FlagAtivoUsu INT,
    LogradouroIni VARCHAR(150),
    LatitudeLogIni DOUBLE,
    LongitudeLogIni DOUBLE,
    LogradouroFim VARCHAR(150),
    LatitudeLogFim DOUBLE,
    LongitudeLogFim DOUBLE
);

CREATE TABLE IF NOT EXISTS cargo (
    CodCargo INT AUTO_INCREMENT PRIMARY KEY,
    NomeCargo VARCHAR(60),
    DtHrCadCargo DATETIME,
    CargoAtivo INT,
    PossuiSupervisor INT,
    CodEmpr INT
);

CREATE TABLE IF NOT EXISTS funcionario (
    CodFunc INT AUTO_INCREMENT PRIMARY KEY,
    NomeFunc VARCHAR(100),
    Tel1Func VARCHAR(20),
    CpfFunc VARCHAR(14),
    CodCargo INT,
    CodGestorFunc INT,
    FlagAtivoFunc INT,
    CodUsu INT,
    DtHrCadFunc DATETIME,
    CodEmpr INT
);

CREATE TABLE IF NOT EXISTS cliente (
    CodCli INT AUTO_INCREMENT PRIMARY KEY,
    CGCCPFCli VARCHAR(20),
    RazaoCli VARCHAR(150),
    NReduzCli VARCHAR(60),
    IECli VARCHAR(20),
    Tel1Cli VARCHAR(20),
    LogrEnd VARCHAR(150),
    ComplEnd VARCHAR(60),
    NumEnd VARCHAR(10),
    BairroEnd VARCHAR(60),
    CidadeEnd VARCHAR(60),
    CodUF VARCHAR(2),
    CEP VARCHAR(9),
    FlagAtivoCli INT,
    DtHrCadCli DATETIME,
    CodEmpr INT,
    LatitudeEnd DOUBLE,
    LongitudeEnd DOUBLE,
    CodFunc INT,
    Email VARCHAR(150)
);

CREATE TABLE IF NOT EXISTS tipocliente (
    CodTipoCliente INT AUTO_INCREMENT PRIMARY KEY,
    NomeTipoCliente VARCHAR(60),
    FlagAtivoTipoCliente INT,
    DtHrCadTipoCliente DATETIME,
    CodEmpr INT
);

CREATE TABLE IF NOT EXISTS tipodespesa (
    CodTipoDespesa INT AUTO_INCREMENT PRIMARY KEY,
    NomeDespesa VARCHAR(60),
    FlagAtivoTipoDespesa INT,
    DtHrCadTipoDespesa DATETIME,
    CodEmpr INT
);

CREATE TABLE IF NOT EXISTS tarefa (
    CodTarefa INT AUTO_INCREMENT PRIMARY KEY,
    DescricaoTarefa VARCHAR(255),
    CodCli INT,
    FlagFinalizadaTarefa INT,
    DtHrCadTarefa DATETIME,
    DtHrCheckIn DATETIME,
    DtHrCheckOut DATETIME,
    DescricaoServico TEXT,
    CodFunc INT,
    Observacoes TEXT,
    CodEmpr INT,
    Distancia DOUBLE
);

CREATE TABLE IF NOT EXISTS anexotarefa (
    CodAnexo INT AUTO_INCREMENT PRIMARY KEY,
    CodTarefa INT,
    CodReembolso INT,
    DocBin LONGBLOB
);

CREATE TABLE IF NOT EXISTS reembolso (
    CodReembolso INT AUTO_INCREMENT PRIMARY KEY,
    CodTarefa INT,
    CodCliente INT,
    Kilometragem DOUBLE,
    Situacao INT,
    DtHrCadReembolso DATETIME,
    CodEmpr INT,
    CodFunc INT
);

CREATE TABLE IF NOT EXISTS reembolsodespesa (
    CodReembolsoDespesa INT AUTO_INCREMENT PRIMARY KEY,
    CodReembolso INT,
    CodDespesa INT,
    DtHrCadReembolsoDespesa DATETIME,
    ValorDespesa DOUBLE,
    CodEmpr INT,
    CodFunc INT,
    Observacao TEXT,
    FlagAutorizado INT,
    QtdKm DOUBLE,
    Pago INT,
    LogAcoes TEXT
);

CREATE TABLE IF NOT EXISTS anexoreembolso (
    CodAnexoReembolso INT AUTO_INCREMENT PRIMARY KEY,
    CodReembolso INT,
    NomeAnexo VARCHAR(150),
    UrlAnexo VARCHAR(255),
    AnexoBin LONGBLOB
);

CREATE TABLE IF NOT EXISTS historicotrajeto (
    CodHistorico INT AUTO_INCREMENT PRIMARY KEY,
    CodEmpr INT,
    CodUsu INT,
    DtHrHistorico DATETIME,
    Latitude DOUBLE,
    Longitude DOUBLE
);
