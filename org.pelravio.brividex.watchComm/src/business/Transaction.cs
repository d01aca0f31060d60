using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    [Guid("D82D7279-0B62-4E00-92DF-7A4B41442B4E")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class Transaction
    {
        /// <summary>
        /// The numbers are the device's own codes, so gaps such as 2, 5, 8 and 9 have no member;
        /// Others (200) means the EventType value explains how the event was verified.
        /// </summary>
        public enum VerifiedTypeEnum
        {
            OnlyFinger = 1,        //	Somente por impressão digital
            OnlyPassword = 3,      //Somente por senha.
            OnlyCard = 4,          //Somente por cartão.
            CardOrFinger = 6,      //Apresentar o  cartão ou impressão digital.
            CardOrPassword = 7,    //Apresentar o  cartão ou senha.
            CardAndFinger = 10,    //Pressionar o cartão + impressão digital.
            CardAndPassword = 11,  //Pressionar o cartão + senha.
            Others = 200   //Outros tipos de verificação.Consulte o significado de 'eventType'.
        };

        /// <summary>
        /// The values are fixed by the device and are not a continuous range (38 to 101 and 104 to
        /// 199 have no member). Casting a code that has no member still gives a value, so treat
        /// unknown codes as valid input.
        /// </summary>
        public enum EventTypeEnum
        {
            NormalPunchOpenTimeZone = 0,  //	Abrir na zona do tempo aberta normalmente
            PunchDuringNormal = 1,        //	Pressionar o cartão dentro da zona do tempo aberta normalmente
            FirstCardNormalOpen = 2,      //	Abrir normalmente no primeiro cartão
            MultiCardOpen = 3,            //	Abrir no cartão múltiplo
            EmergencyPasswordOpen = 4,    //	Abrir na emergencia da senha da porta
            OpenDuringNormalOpenTimeZone = 5,     //	abrir na zona do tempo aberta normal
            LinkageEventTriggered = 6,            //	evento da ligação demitido
            CancelAlarm = 7,          //	cancelar o alarme
            RemoteOpening = 8,          //	 abrindo remotamente
            RemoteClosing = 9,          //	 fechando remotamente
            DisableIntradayNormalOpenTimeZone = 10,         //	desativar o tempo virtual desde o dia aberto normalmente
            EnableIntradayNormalOpenTimeZone = 11,          //	permita o tempo virtual no dia aberto normalmente
            OpenAuxiliaryOutput = 12,         //	abrir a saída auxiliar
            CloseAuxiliaryOutput = 13,        //	fechar a saída auxiliar
            PressFingerprintOpen = 14,        //	Pressione a impressão digital para abrir
            MultiCardOpenPressFingerprint = 15,    //	Multi-Cartão se abrir, pressione a impressão digital para abrir
            PressFingerprintDuringNormalOpenTimeZone = 16,    //	Pressione a impressão digital durante o período de tempo aberto normalmente durante a impressão digital normal
            CardPlusFingerprintOpen = 17,           //	Cartão mais impressão digital se abrir para abrir
            FirstCardNormalOpenPressFingerprint = 18,         //	Primeiro cartão abrir normalmente 18-Pressione a impressão digital para abrir
            FirstCardNormalOpenCardPlusFingerprint = 19,      //	Primeiro cartão abertura normal em cartão 19-Impress
            TooShortPunchInterval = 20,       //	Pressionar a o cartão está muito curto.
            DoorInactiveTimeZonePunchCard = 21,     //	zona momento 21-doorInactive-punch o cartão
            IllegalTimeZone = 22,         //	Ilegal momento uma zona
            AccessDenied = 23,        //	Acesso Negado
            AntiPassback = 24,        //	24-AntiPassback
            Interlock = 25,       //	25-trava
            MultiCardAuthenticationPunchingCard = 26,     //	Autenticação de vários cartões punctando 26-cartão
            UnregisteredCard = 27,        //	Cartão 27- Não registradas
            OpeningTimeout = 28,      //	Já a abertura demorou demais
            CardExpired = 29,     //	29-Cartão Expirou
            PasswordError = 30,       //	Senha 30-Erro
            TooShortFingerprintPressingInterval = 31,     //	31-PressionarImpressões Demais Intervalo Curto
            MultiCardAuthenticationPressFingerprint = 32,     //	simples autenticação cartão multi 32-Pressione a impressão digital
            FingerprintExpired = 33,      //	Impressão digital 33-Tempo de expirou
            UnregisteredFingerprint = 34,     //	impressões Digitais 34-Não -Registrada.
            DoorInactiveTimeZonePressFingerprint = 35,  //	Imprimir zona no tempo porta inoperante 35-Pressione o dedo
            DoorInactiveTimeZoneExitButton = 36,    //	Tempo zona inativo da porta 36-Botão de Saída
            FailedToCloseDuringNormalOpenTimeZone = 37,    //	Normalmente, durante o período de tempo aberta 37-Falhou ao fechar
            OpenedAccidentally = 102,     //	102-impressão digital do Pânico abriu
            DuressFingerprintOpen = 103,  //	103-coerção impressão digital abriu
            DoorOpenedCorrectly = 200,    //	A porta foi aberta corretamente
            DoorClosedCorrectly = 201,    //	A porta foi fechada corretamente
            ExitButtonOpen = 202,     //	O botão Sair foi aberta
            MultiCardOpenCardPlusFingerprint = 203,     //	Multi-Cartão abrir cartão 203-Pressione a impressão digital para abrir
            NormalOpenTimeZoneOver = 204,     //	Tempo Aberto normalmente zona terminou
            RemoteNormalOpening = 205,        //	Normalmente remota 205-Abertura
            DeviceStart = 206,        //	Comece o 206-dispositivo
            AuxiliaryInputDisconnected = 220,     //	Entrada Auxiliar 220-Desconectado
            AuxiliaryInputShorted = 221,      //	auxiliares 221-entrada shorted
            ActuallyThatObtainDoorStatusAndAlarmStatus = 255,  //	Na Verdade, que obter o status da porta e status do alarme
        };

        public string CardNumber { get; set; }
        public string PersonId { get; set; }
        /// <summary>
        /// Verified and EventType are kept as int rather than as the enums, so codes the enums do
        /// not list are kept and not lost.
        /// </summary>
        public int Verified { get; set; }
        public short DoorId { get; set; }
        public int EventType { get; set; }
        public int InOutState { get; set; }
        /// <summary>
        /// Time_second and Time are both present; nothing in this class keeps them in step with
        /// each other.
        /// </summary>
        public long Time_second { get; set; }
        public DateTime Time { get; set; }
    }
}
